using System;

namespace CaldeLia.Core.ComponentModel {

	/// <summary>
	/// creates an instance on first use and keeps it
	/// </summary>
	public class InstanceProvider<T> {
		readonly Func<T> creator;
		T instance;
		bool created;

		/// <summary>
		/// creates the provider
		/// </summary>
		/// <param name="creator">creates the instance</param>
		public InstanceProvider(Func<T> creator) {
			this.creator = creator;
		}

		/// <summary>
		/// the instance
		/// </summary>
		public T Instance {
			get {
				if(!created) {
					instance = creator();
					created = true;
				}
				return instance;
			}
		}
	}
}
