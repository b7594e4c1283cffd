// stand-in for the Introloop asset's inspector attribute: it marks a field; no inspector runs here.
using System;

/// <summary>
/// marks a float that must not be negative, with its unit
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class PositiveFloatAttribute : Attribute {
    public PositiveFloatAttribute(string unit) {
    }
}
