/*
 * Runs the hero ragdoll. Start finds the help panel, camera and game logic by scene path, then
 * collects the rigidbody of every BodyPart beneath the hero and registers the hero with each part.
 * Each frame Update plays a scream once when any part moves fast, and arms it again when all parts
 * slow down. While the game runs outside strategic camera mode, a cooldown counts down whenever
 * more than half the parts are at rest. When it expires, the run ends as tired if energy is gone;
 * otherwise the camera switches to strategic mode and help advances. Contact handles coins, food
 * and exits, and OnHit turns impact speed into damage, sound and a blood effect.
 */
using CaldeLia.Core.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets;

public class HeroBehavior : MonoBehaviour {
    GameLogic game;
    CaveCamera camera;
    Rigidbody[] bodies;
    /// <summary>
    /// Subtracted from hit strength in OnHit, so only impacts stronger than 6.5 do at least one
    /// point of damage.
    /// </summary>
    float armor = 5.5f;
    /// <summary>
    /// Set on the first frame of play and never cleared here, so the cooldown is forced back to 2
    /// only that once; later resets happen when the camera switches.
    /// </summary>
    bool checkmode;
    Help help;
    float cooldown = 2;
    float lastscream;
    float lasthit;
    bool hasscreamed;

    public AudioClip GoldCollectSound;
    public AudioClip SoftHitSound;
    public AudioClip EatSound;
    public AudioClip ScreamSound;
    public AudioClip[] HitSounds;
    
	// Use this for initialization
	public void Start () {
        help = GameObject.Find("/game/Canvas/help").GetComponent<Help>();
        camera = GameObject.Find("/game/camera").GetComponent<CaveCamera>();
        camera.SetFocus(transform.FindChild("spine_01/spine_02/spine_03/neck_01/head").gameObject);
        game = GameObject.Find("/game").GetComponent<GameLogic>();
        bodies = RegisterBodyParts(transform).ToArray();
    }

    public void Update()
    {
        if (!hasscreamed)
        {
            if (ScreamSound != null)
            {
                // 30 is a squared speed, about 5.5 units per second; the flag then blocks more
                // screams until every part is below that speed.
                if (bodies.Any(b => b.velocity.sqrMagnitude > 30))
                {
                    AudioSource.PlayClipAtPoint(ScreamSound, transform.position);
                    hasscreamed = true;
                }
            }
        }
        else if (bodies.All(b => b.velocity.sqrMagnitude < 30)) hasscreamed = false;
        if (!game.IsGameOver && camera.Mode != FocusMode.Strategic)
        {
            if (!checkmode)
            {
                checkmode = true;
                cooldown = 2;
            }
            // 0.01 squared speed means under 0.1 units per second counts as resting.
            int count = bodies.Count(r => r.velocity.sqrMagnitude < 0.01f);

            // Half is rounded down, so with 11 parts at least 6 must rest before the cooldown
            // drains by the frame time.
            if(count>bodies.Length>>1) cooldown -= Time.deltaTime;

            if(cooldown<0)
            {
                // This path returns without resetting the cooldown, so it stays below zero.
                if(game.Energy <= 0)
                {
                    game.Tired();
                    return;
                }
                
                camera.Mode = FocusMode.Strategic;
                cooldown = 2;
                help.NextTopic();
            }
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first and yields children before their parent. Being an iterator,
    /// it registers parts only as it is enumerated, which ToArray in Start forces. The parameter
    /// shadows the component's own transform.
    /// </summary>
    IEnumerable<Rigidbody> RegisterBodyParts(Transform transform)
    {
        for(int i = 0;i<transform.childCount;i++)
        {
            foreach (Rigidbody part in RegisterBodyParts(transform.GetChild(i)))
                yield return part;
        }

        BodyPart bodypart = transform.GetComponent<BodyPart>();

        if(bodypart!=null)
        {
            bodypart.RegisterHero(this);
            yield return bodypart.GetComponent<Rigidbody>();
        }
    }

    /// <summary>
    /// Several body parts can touch the same pickup in one frame, and Destroy only takes effect at
    /// the end of the frame; the Used flags stop the gold, coin count or food from being counted
    /// twice.
    /// </summary>
    public void Contact(GameObject other)
    {
        if (game.IsGameOver) return;
        if (other.tag == "coin")
        {
            CoinBehavior coin = other.GetComponent<CoinBehavior>();
            if(!coin.Used)
            {
                if (GoldCollectSound != null)
                    AudioSource.PlayClipAtPoint(GoldCollectSound,other.transform.position);
                GameObject.Destroy(other);
                ++game.Gold;
                --game.NeededCoins;
                coin.Used = true;
            }
        }
        else if (other.tag == "food")
        {
            FoodBehavior food = other.GetComponent<FoodBehavior>();
            if (!food.Used)
            {
                if (EatSound != null)
                    AudioSource.PlayClipAtPoint(EatSound, other.transform.position);
                game.Energy += food.Energy;
                game.Health += food.Health;
                food.Used = true;
                GameObject.Destroy(other);
            }
        }
        else if(other.tag == "exit")
        {
            ExitBehavior exit = other.GetComponent<ExitBehavior>();
            if(exit.IsActive)
            {
                // HasExited lets game.Exit run only once, however many parts enter the active
                // exit.
                if(!exit.HasExited)
                {
                    exit.HasExited = true;
                    game.Exit();
                }
            }
            else help.Mode = Assets.Scripts.HelpMode.Exit;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        Contact(other.gameObject);
    }

    public void OnHit(Vector3 location, Vector3 collisionnormal)
    {
        // Hits within 0.2 seconds of the last counted hit are ignored.
        if (Time.time - lasthit < 0.2f) return;

        // Strength is the largest squared speed times mass over 15 across all parts. A part of
        // mass 3 at speed 10 gives 100 × 3 / 15 = 20, so damage is 20 − 5.5 = 14.5 and Health
        // drops by 14.
        float hit = bodies.Max(b => b.velocity.sqrMagnitude * b.mass / 15);

        lasthit = Time.time;

        if (hit > 0.5f) AudioSource.PlayClipAtPoint(SoftHitSound, transform.position, 0.5f);

        float damage = hit - armor;

        if (damage >= 1)
        {
            // A random pain clip plays at most once per second.
            if (HitSounds != null && HitSounds.Length > 0 && Time.time - lastscream>1)
            {
                AudioClip clip = HitSounds.RandomItem(CaldeLia.Core.Random.RNG.XORShift64);
                AudioSource.PlayClipAtPoint(clip, transform.position);
                lastscream = Time.time;
            }

            game.Health -= (int)damage;

            GameObject stain = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("effects/bloodfountain"));
            stain.transform.position = location;

            // The normal's z is flipped to non-negative, so the effect always faces along positive
            // z.
            if(collisionnormal.z<0)
                stain.transform.localRotation = Quaternion.LookRotation(new Vector3(collisionnormal.x, collisionnormal.y, -collisionnormal.z), transform.up);
            else stain.transform.localRotation = Quaternion.LookRotation(collisionnormal, transform.up);
        }
    }
}
