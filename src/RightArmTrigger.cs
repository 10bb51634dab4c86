/*
 * Reacts to the first 2D collision on the player's arm by working out which of eight chop points
 * was struck, swapping the arm sprites and spawning blood effects for that point.
 * OnCollisionEnter2D drives the sequence in this order: it plays the chop sound and schedules a
 * scream, stops the grab tween, and calls ChopHand. It then retracts the money, moves the player
 * to a per-point position, restarts a path tween, and after five seconds takes a life and fades to
 * the "LoseHand" scene. The private hasBeenChopped flag is read by both OnCollisionEnter2D and
 * ChopHand, so the sequence runs only once. gameManager.rightHanded decides which arm's sprites,
 * blood positions and hand pieces are used.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RightArmTrigger : MonoBehaviour
{
    /// <summary>
    /// Supplies the arm sprites, audio clips, handedness, the grab tween and the playerChopped flag
    /// this script sets.
    /// </summary>
    public CurrentGameManager gameManager;

    /// <summary>
    /// One copy of this particle system is spawned for each position in the selected blood-drop
    /// list.
    /// </summary>
    [Header("Blood")]
    public ParticleSystem bloodDropParticle;

    /// <summary>
    /// Local positions for the side-blood object, one per chop point; ChopHand reads these only for
    /// points 3 to 8.
    /// </summary>
    public Vector3 sideBloodLeftLocalPosition1;
    public Vector3 sideBloodLeftLocalPosition2;
    public Vector3 sideBloodLeftLocalPosition3;
    public Vector3 sideBloodLeftLocalPosition4;
    public Vector3 sideBloodLeftLocalPosition5;
    public Vector3 sideBloodLeftLocalPosition6;
    public Vector3 sideBloodLeftLocalPosition7;
    public Vector3 sideBloodLeftLocalPosition8;

    /// <summary>
    /// Each list holds local positions under the player for blood drops at that chop point; an
    /// empty list spawns no drops.
    /// </summary>
    public List<Vector3> bloodDropLeftLocalPosition1;

    public List<Vector3> bloodDropLeftLocalPosition2;

    public List<Vector3> bloodDropLeftLocalPosition3;

    public List<Vector3> bloodDropLeftLocalPosition4;

    public List<Vector3> bloodDropLeftLocalPosition5;

    public List<Vector3> bloodDropLeftLocalPosition6;

    public List<Vector3> bloodDropLeftLocalPosition7;

    public List<Vector3> bloodDropLeftLocalPosition8;

    /// <summary>
    /// Right-arm counterparts of the left side-blood positions, also read only for points 3 to 8.
    /// </summary>
    public Vector3 sideBloodRightLocalPosition1;
    public Vector3 sideBloodRightLocalPosition2;
    public Vector3 sideBloodRightLocalPosition3;
    public Vector3 sideBloodRightLocalPosition4;
    public Vector3 sideBloodRightLocalPosition5;
    public Vector3 sideBloodRightLocalPosition6;
    public Vector3 sideBloodRightLocalPosition7;
    public Vector3 sideBloodRightLocalPosition8;

    /// <summary>
    /// Right-arm drop lists, chosen by chop point in the same way as the left ones.
    /// </summary>
    public List<Vector3> bloodDropRightLocalPosition1;

    public List<Vector3> bloodDropRightLocalPosition2;

    public List<Vector3> bloodDropRightLocalPosition3;

    public List<Vector3> bloodDropRightLocalPosition4;

    public List<Vector3> bloodDropRightLocalPosition5;

    public List<Vector3> bloodDropRightLocalPosition6;

    public List<Vector3> bloodDropRightLocalPosition7;

    public List<Vector3> bloodDropRightLocalPosition8;

    [Header("ArmParts")]
    public GameObject player;

    //blood items

    public GameObject player_SideBlood;

    //left arm items
    public GameObject player_LeftGrabbed;

    /// <summary>
    /// ChopHand gives FullArm and PartArm the same cut-arm sprite.
    /// </summary>
    public GameObject player_LeftFullArm;
    public GameObject player_LeftPartArm;
    public GameObject player_LeftTopHand;
    public GameObject player_LeftBottomHand;
    /// <summary>
    /// The money and both hand pieces on the chopped side are hidden after any chop.
    /// </summary>
    public GameObject player_LeftMoney;

    //right arm items
    public GameObject player_RightGrabbed;

    public GameObject player_RightFullArm;
    public GameObject player_RightPartArm;
    public GameObject player_RightTopHand;
    public GameObject player_RightBottomHand;
    public GameObject player_RightMoney;

    /// <summary>
    /// Positions the player is tweened to after a chop, picked by chopPoint (1 maps to
    /// leftPosition1); the same set is used for either hand.
    /// </summary>
    [Header("ChoppedArmPositions")]
    public Vector3 leftPosition1;

    public Vector3 leftPosition2;
    public Vector3 leftPosition3;
    public Vector3 leftPosition4;
    public Vector3 leftPosition5;
    public Vector3 leftPosition6;
    public Vector3 leftPosition7;
    public Vector3 leftPosition8;

    /// <summary>
    /// Set by ChopHand once a chop point from 1 to 8 is applied; while true, further collisions and
    /// ChopHand calls do nothing.
    /// </summary>
    private bool hasBeenChopped;


    private void Start()
    {
    
    }

    private void Update()
    {
    }

    /// <summary>
    /// Applies the visual result of a chop at point 1 to 8: swaps both arm sprites for the matching
    /// cut sprite, shows side blood for deeper points, hides the hand pieces and spawns blood
    /// drops. Any other chopPoint matches no branch, so no sprite changes and hasBeenChopped stays
    /// false.
    /// </summary>
    private void ChopHand(int chopPoint)
    {
        List<Vector3> bloodDropsPositons = null;
        if (!hasBeenChopped)
        {
            // This is set before the chop point is checked, so it turns true even when chopPoint
            // matches no branch.
            gameManager.playerChopped = true;


            // Only the dominant arm is changed; the other side's objects stay as they are.
            if (gameManager.rightHanded)
            {
                // Points 1 and 2 only swap sprites and pick drop positions; they show no side
                // blood.
                if (chopPoint == 1)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm1;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm1;
                    bloodDropsPositons = bloodDropRightLocalPosition1;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 2)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm2;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm2;
                    bloodDropsPositons = bloodDropRightLocalPosition2;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 3)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm3;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm3;
                    // The side-blood object is moved to the point's position before it is
                    // activated, and its Animator is enabled so the effect plays.
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition3;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition3;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 4)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm4;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm4;
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition4;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition4;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 5)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm5;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm5;
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition5;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition5;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 6)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm6;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm6;
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition6;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition6;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 7)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm7;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm7;
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition7;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition7;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 8)
                {
                    player_RightFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm8;
                    player_RightPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.rightArm8;
                    player_SideBlood.transform.localPosition = sideBloodRightLocalPosition8;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropRightLocalPosition8;
                    hasBeenChopped = true;
                }
                // These run for any chopPoint, including one outside 1 to 8.
                player_RightBottomHand.SetActive(false);
                player_RightTopHand.SetActive(false);
                player_RightMoney.SetActive(false);
            }
            else
            {
                // Mirrors the right-hand branch, using the left sprites, side-blood positions and
                // drop lists.
                if (chopPoint == 1)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm1;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm1;
                    bloodDropsPositons = bloodDropLeftLocalPosition1;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 2)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm2;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm2;
                    bloodDropsPositons = bloodDropLeftLocalPosition2;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 3)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm3;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm3;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition3;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition3;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 4)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm4;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm4;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition4;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition4;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 5)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm5;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm5;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition5;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition5;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 6)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm6;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm6;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition6;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition6;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 7)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm7;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm7;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition7;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition7;
                    hasBeenChopped = true;
                }
                else if (chopPoint == 8)
                {
                    player_LeftFullArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm8;
                    player_LeftPartArm.GetComponent<SpriteRenderer>().sprite = gameManager.leftArm8;
                    player_SideBlood.transform.localPosition = sideBloodLeftLocalPosition8;
                    player_SideBlood.SetActive(true);
                    player_SideBlood.GetComponent<Animator>().enabled = true;
                    bloodDropsPositons = bloodDropLeftLocalPosition8;
                    hasBeenChopped = true;
                }
                // As on the right side, these are hidden whatever the chop point.
                player_LeftBottomHand.SetActive(false);
                player_LeftTopHand.SetActive(false);
                player_LeftMoney.SetActive(false);
            }

            // The list is still null when chopPoint matched no branch, so no drops are spawned
            // then.
            if (bloodDropsPositons != null && bloodDropsPositons.Count > 0)
            {
                foreach (var item in bloodDropsPositons)
                {
                    // The player is the parent so the drops move with it; Instantiate takes the
                    // position in world space here.
                    var partic = Instantiate(bloodDropParticle, item, new Quaternion(0, 0, 0, 0), player.transform).gameObject;
                    // The position is set again as a local position because the list values are
                    // local to the player.
                    partic.transform.localPosition = item;
                    // This replaces the rotation passed to Instantiate and turns each drop to -90
                    // degrees about X.
                    partic.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Starts the whole chop sequence on the first collision. Later collisions are ignored only
    /// after hasBeenChopped has been set.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!hasBeenChopped)
        {
            if (ApplicationSettings.soundOn)
            {
                Hellmade.Sound.EazySoundManager.PlaySound(gameManager.armChopClip);
            }
            // The scream is delayed half a second so it follows the chop sound.
            StartCoroutine(PlayRandomScreamAfterSeconds(.5f));

            int chopPoint;

            // otherCollider is the collider on this object that was hit, and its X offset encodes
            // the chop point. The value is formatted with invariant culture so the decimal mark is
            // a dot, then every "." and "0" is stripped before parsing; for example 0.3 becomes
            // "0.3", then "03", then "3", giving 3. The result must be 1 to 8, or the array index
            // below throws.
            chopPoint = int.Parse(collision.otherCollider.offset.x.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", "").Replace("0", ""));

            if (gameManager.handGrabSequence != null)
            {
                // The grab tween is killed so it can no longer move the hand once the chop has
                // happened.
                gameManager.handGrabSequence.Kill();
            }
            // ChopHand runs before the money retracts and before the player moves, so the cut
            // sprites are showing when the motion starts.
            ChopHand(chopPoint);
            gameManager.RetractMoney(1.2f);
            // The one-based chop point is mapped to a zero-based index; for example point 8 picks
            // leftPosition8 at index 7.
            Vector3 choppedPosition = new Vector3[]{
            leftPosition1,
            leftPosition2,
            leftPosition3,
            leftPosition4,
            leftPosition5,
            leftPosition6,
            leftPosition7,
            leftPosition8

        }[chopPoint - 1];
            player.transform.DOMove(choppedPosition, 0.2f).OnComplete(() =>
                {
                    // The search covers the player and all its parents; Single throws unless
                    // exactly one DOTweenPath has the id "CHOPPEDPARENT", compared
                    // case-insensitively.
                    player.GetComponentsInParent<DOTweenPath>().Single(x => x.id.ToUpper() == "CHOPPEDPARENT").DORestart();
                    // The five-second wait starts only after the 0.2 second move has finished.
                    StartCoroutine(DoChoppedStuff(5));
                });
        }
    }

    /// <summary>
    /// The life count is decremented and saved before the wait, then the game fades to "LoseHand"
    /// in black through the same Initiate.Fade call that DemoScript uses.
    /// </summary>
    private IEnumerator DoChoppedStuff(float time)
    {
        ApplicationSettings.currentLifeCount--;
        ApplicationSettings.SaveCurrentLifeCount();
        yield return new WaitForSeconds(time);
        Initiate.Fade("LoseHand", Color.black, 3);
    }

    /// <summary>
    /// Sound is checked after the wait, so turning sound off during the delay stops the scream.
    /// </summary>
    private IEnumerator PlayRandomScreamAfterSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        if (ApplicationSettings.soundOn)
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to
            // Count-1; an empty clip list makes the indexer throw.
            Hellmade.Sound.EazySoundManager.PlaySound(gameManager.playerScreamingClips[Random.Range(0, gameManager.playerScreamingClips.Count)]);
        }
    }
}
