/*
 * Lays out and animates a thought cloud built from three child puffs named "Chica", "Media" and
 * "Grande". Start can place the puffs at fixed local positions. For the left side it mirrors them
 * and the text under "Grande". It can then start opening the cloud at once. IdleMovement shrinks
 * the whole cloud and then loops a gentle scale pulse on the root object. CloseCloud disables
 * touches and, when IdleCloud is set, cancels that root tween. It then shrinks the puffs one after
 * another and can destroy the cloud once the last one has gone.
 */
using UnityEngine;
using System.Collections;

public partial class LeantweenNubePensamiento : MonoBehaviour
{
    public bool Touchable;
    public string Word;

    public float LittleCloudOpenTime = 0.3f;

    public bool PlayAutomatically = true;

    public bool IdleCloud = true;
    public bool setCloud = true;

    public bool RightSide = true;

    public float idleTime = 2.0f;

    public int NewFontSize = 15;

    // Use this for initialization
    void Start()
    {
        // Layout runs only when setCloud is true; otherwise the puffs keep the positions they have
        // in the scene.
        if (setCloud)
        {
            if (RightSide)
            {
                foreach (Transform child in transform)
                {
                    if (StringCompare.IsEqual(child.name, "Chica"))
                    {
                        child.transform.localPosition = new Vector3(-1.812f, -1.064821f, 0);
                    }
                    else if (StringCompare.IsEqual(child.name, "Media"))
                    {
                        child.transform.localPosition = new Vector3(-1.345038f, -0.784605f, 0);
                    }
                    else if (StringCompare.IsEqual(child.name, "Grande"))
                    {
                        child.transform.localPosition = new Vector3(0.1307645f, 0.3362598f, 0);
                    }
                }
            }
            else
            {
                foreach (Transform child in transform)
                {
                    if (StringCompare.IsEqual(child.name, "Chica"))
                    {
                        // For the left side each puff is turned 180 degrees about Y, and Media and
                        // Grande get positions further left than on the right side.
                        child.transform.Rotate(new Vector3(0, 180, 0));
                        child.transform.localPosition = new Vector3(-1.812f, -1.064821f, 0);
                    }
                    else if (StringCompare.IsEqual(child.name, "Media"))
                    {

                        child.transform.Rotate(new Vector3(0, 180, 0));
                        child.transform.localPosition = new Vector3(-2.148442f, -0.7616507f, 0);
                    }
                    else if (StringCompare.IsEqual(child.name, "Grande"))
                    {

                        child.transform.Rotate(new Vector3(0, 180, 0));
                        child.transform.localPosition = new Vector3(-3.08285f, 0.5428498f, 0);

                        //RECOLOCAR TEXTO

                        foreach (Transform child2 in child.transform)
                        {
                            // 15 matches the field's default, so the font size of text under
                            // Grande is overwritten only when another size is set.
                            if (NewFontSize != 15)
                            {
                                child2.GetComponent<TextMesh>().fontSize = NewFontSize;
                            }
                            // This turns each child of Grande once.
                            child2.transform.Rotate(new Vector3(0, 180, 22.43f));
                        }

                    }
                }

                // Resets the root rotation so only the child puffs carry the mirroring.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);


            }
        }

        if (PlayAutomatically)
        {
            //Lo abro directamente
            StartCoroutine(OpenCloudWithDelay(0.0f));
        }
    }

    public void OpenCloud(float delay = 0)
    {
        StartCoroutine(OpenCloudWithDelay(delay));
    }

    public void IdleMovement(float delay = 0)
    {
        StartCoroutine(IdleMovementWithDelay(delay));
    }

    IEnumerator IdleMovementWithDelay(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Shrinks the cloud to 0.45 over 2 seconds. The pulse coroutine starts right away, so with
        // the default idleTime of 2 its wait ends as this tween finishes.
        LeanTween.scale(gameObject, new Vector2(0.45f, 0.45f), 2f);

        StartCoroutine(RealIdleMovement(idleTime));

    }

    IEnumerator RealIdleMovement(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Ping-pongs between the current scale and 0.5 without end, until a cancel on this object,
        // such as CancelLeantween, stops it.
        LeanTween.scale(gameObject, new Vector2(0.5f, 0.5f), 2f).setLoopPingPong();
    }

    public void CloseCloud(float delay = 0, bool destroy = false)
    {
        // Disabling the collider keeps the cloud from taking further touches while it closes.
        if (GetComponent<PolygonCollider2D>() != null)
        {
            GetComponent<PolygonCollider2D>().enabled = false;
        }

        if (IdleCloud)
        {
            CancelLeantween();
        }

        StartCoroutine(CloseCloudWithDelay(delay, destroy));
    }

    IEnumerator CloseCloudWithDelay(float sec, bool destroy)
    {
        yield return new WaitForSeconds(sec);

        foreach (Transform child in transform)
        {
            // Cancels each puff's running tweens first, so an unfinished opening tween does not
            // keep acting on the puff during the shrink.
            LeanTween.cancel(child.gameObject);

            // Puffs close from largest to smallest. With LittleCloudOpenTime 0.3, Grande shrinks
            // from 0 to 0.3 s, Media from 0.3 to 0.7 s and Chica from 0.6 to 1.1 s.
            if (StringCompare.IsEqual(child.name, "Grande"))
            {
                LeanTween.scale(child.gameObject, new Vector2(0f, 0f), LittleCloudOpenTime).setEase(LeanTweenType.easeInBack);
            }
            else if (StringCompare.IsEqual(child.name, "Media"))
            {
                LeanTween.scale(child.gameObject, new Vector2(0f, 0f), LittleCloudOpenTime + 0.1f).setEase(LeanTweenType.easeInBack).setDelay(LittleCloudOpenTime);
            }
            else if (StringCompare.IsEqual(child.name, "Chica"))
            {
                LeanTween.scale(child.gameObject, new Vector2(0f, 0f), LittleCloudOpenTime + 0.2f).setEase(LeanTweenType.easeInBack).setDelay(LittleCloudOpenTime + LittleCloudOpenTime);
            }
        }

        if (destroy)
        {
            // The destroy delay is 3 × LittleCloudOpenTime + 0.2, which is 1.1 s at the default,
            // the moment the Chica tween ends.
            Instantiator.getInstance().DestroyGameObjectByID(gameObject.GetInstanceID(), (LittleCloudOpenTime * 3f) + 0.2f);
        }
    }

    public void CancelLeantween()
    {
        LeanTween.cancel(gameObject);
    }

}
