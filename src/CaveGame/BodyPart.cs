/*
 * Forwards collisions with colliders tagged "cave", and every trigger contact, to the registered
 * hero; until RegisterHero is called, every event is ignored.
 */
using CaldeLia.Unity;
using UnityEngine;

public class BodyPart : MonoBehaviour {

    HeroBehavior hero;

    public void OnCollisionEnter(Collision collision) {
        if (hero == null ||collision.collider.tag!="cave")
            return;
        hero.OnHit(transform.position, collision.impulse);
    }

    public void RegisterHero(HeroBehavior hero) {
        this.hero = hero;
    }

    public void OnTriggerEnter(Collider other) {
        if (hero == null)
            return;
        hero.Contact(other.gameObject);
    }
}
