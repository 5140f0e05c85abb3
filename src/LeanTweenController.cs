/*
 * Wraps LeanTween calls into reusable animations for moving, rotating, scaling, shaking and fading
 * GameObjects, plus clouds spawned from one of two prefabs that drift across the camera viewport.
 * getInstance finds or spawns the controller GameObject and caches its component in a static
 * field, so callers reach the helpers through it. Most helpers start one tween and return its
 * LTDescr so callers can chain more settings. Compound effects queue several tweens on the same
 * object with staggered delays so they play one after another. The recursive helpers walk the
 * whole transform hierarchy, and the scale go-and-return effect runs as a coroutine on this
 * component.
 */
using System.Collections;
using UnityEngine;

public class LeanTweenController : MonoBehaviour
{
    public static LeanTweenController leanTweenController;
    
    public static LeanTweenController getInstance()
    {
        // Unity's overloaded == also treats a destroyed controller as null, so the lookup runs
        // again after a scene unload destroys it.
        if (leanTweenController == null)
        {
            GameObject leanTweenControllerObj = GameObject.Find("GELeanTweenController");
            if (leanTweenControllerObj == null)
            {
                // The clone is renamed so a later GameObject.Find by this exact name matches it
                // instead of a "(Clone)" name.
                leanTweenControllerObj = Instantiate(Resources.Load("Prefabs/General/GELeanTweenController"), Vector3.zero, Quaternion.identity) as GameObject;
                leanTweenControllerObj.name = "GELeanTweenController";
            }
            // If the found object has no LeanTweenController, the cached field stays null and the
            // next call repeats the whole lookup.
            if (leanTweenControllerObj != null)
            {
                leanTweenController = leanTweenControllerObj.GetComponent<LeanTweenController>();
            }
        }
        return leanTweenController;
    }

    public GameObject MovingCloudsNormal(GameObject cloud1, GameObject cloud2, float miny, float maxy, float minVel, float maxVel, float destroyCloud, Vector3 levelpos, bool cloudsToLeft = true)
    {
        // The int overload of Random.Range excludes its max, so rand is 0 or 1 and each prefab is
        // picked half the time.
        int rand = Random.Range(0, 2);
        GameObject itemtomove = null;
        if (rand == 0)
        {
            itemtomove = Instantiator.getInstance().InstantiateObject(cloud1);
        } else
        {
            itemtomove = Instantiator.getInstance().InstantiateObject(cloud2);
        }
        // posy is a viewport y (0 bottom, 1 top), and levelpos.z is used as the viewport z, the
        // distance in front of the camera.
        float posy = Random.Range(miny, maxy);
        Vector3 endPosition;
        if (cloudsToLeft)
        {
            // Start at x 1.3 and end at x -0.5 so the cloud appears and vanishes fully outside the
            // viewport, 0 to 1 being its width.
            itemtomove.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.3f, posy, levelpos.z));
            endPosition = Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, posy, levelpos.z));
        }
        else
        {
            itemtomove.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.3f, posy, levelpos.z));
            endPosition = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, posy, levelpos.z));
        }
        // LeanTween.move takes a duration, so a larger "velocity" here means a slower cloud.
        float velocity = Random.Range(minVel, maxVel);
        LeanTween.move(itemtomove, endPosition, velocity);
        // destroyCloud goes straight to Instantiator's DestroyGameObject together with the cloud.
        Instantiator.getInstance().DestroyGameObject(itemtomove, destroyCloud);
        return itemtomove;
    }

    public GameObject MovingCloudsNormalInsideScreen(GameObject cloud1, GameObject cloud2, float miny, float maxy, float minVel, float maxVel, float destroyCloud, Vector3 levelpos, bool cloudsToLeft = true)
    {
        int rand = Random.Range(0, 2);
        GameObject itemtomove = null;
        if (rand == 0)
        {
            itemtomove = Instantiator.getInstance().InstantiateObject(cloud1);
        }
        else
        {
            itemtomove = Instantiator.getInstance().InstantiateObject(cloud2);
        }
        // Reseeds Unity's global random generator with a value drawn from itself, which also
        // changes every later Random call anywhere in the game.
        Random.seed = Random.Range(0, 10000);
        float posy = Random.Range(miny, maxy);
        Random.seed = Random.Range(0, 10000);
        Vector3 endPosition;
        // posx lies between 0 and 1.3 in viewport units, so the cloud can start anywhere from the
        // left edge to just past the right edge.
        float posx = Random.Range(0, 1.3f);
        if (cloudsToLeft)
        {
            // Both branches use the same start, and only the end point sets the direction: -0.5
            // leaves to the left, 1.5 to the right.
            itemtomove.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(posx, posy, levelpos.z));
            endPosition = Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, posy, levelpos.z));
        }
        else
        {
            itemtomove.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(posx, posy, levelpos.z));
            endPosition = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, posy, levelpos.z));
        }
        float velocity = Random.Range(minVel, maxVel);
        LeanTween.move(itemtomove, endPosition, velocity);
        Instantiator.getInstance().DestroyGameObject(itemtomove, destroyCloud);
        return itemtomove;
    }

    public LTDescr MoveObjects(GameObject obj, float posx, float posy, float vel)
    {
        // The target z is forced to 0, and vel is the tween duration in seconds.
        return LeanTween.move(obj, new Vector3(posx, posy, 0), vel);
    }

    public LTDescr MoveObjects(GameObject obj, float posx, float posy, float vel, LeanTweenType ease)
    {
        return LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setEase(ease);
    }

    public LTDescr MoveObjects(GameObject obj, Vector3 vec3, float vel)
    {
        return LeanTween.move(obj, vec3, vel);
    }

    public LTDescr MoveObjectsDelay(GameObject obj, float posx, float posy, float vel, float delayAux, LeanTweenType ease)
    {
        return LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setEase(ease).setDelay(delayAux);
    }

    public LTDescr MoveObjectsWithDelay(GameObject obj, float posx, float posy, float vel, float delay, LeanTweenType ease = LeanTweenType.linear)
    {
        return LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setEase(ease).setDelay(delay);
    }

    public void MoveObjectsAndComeBackWhitStop(GameObject obj, float posx, float posy, float vel, float stopTime, LeanTweenType ease = LeanTweenType.linear)
    {
        // The start position is captured before any tween runs, so it is the point the object
        // returns to.
        Vector3 posIni = obj.transform.position;
        LeanTween.move(obj, new Vector3(posx, posy, 0), vel/2).setEase(ease);
        // The return waits for the outward half plus the hold, so the whole effect lasts vel +
        // stopTime; with vel 2 and stopTime 1 it goes out from 0 to 1s, holds until 2s and comes
        // back from 2 to 3s.
        LeanTween.move(obj, posIni, vel/2).setEase(ease).setDelay(vel/2 + stopTime);
    }

    public void MoveObjectsAndComeBackWithDelay(GameObject obj, float posx, float posy, float vel, float delay, LeanTweenType ease = LeanTweenType.linear)
    {
        Vector3 posIni = obj.transform.position;
        // Both halves are shifted by delay with no hold between them; with delay 0.5 and vel 2 it
        // goes out from 0.5 to 1.5s and back from 1.5 to 2.5s.
        LeanTween.move(obj, new Vector3(posx, posy, 0), vel/2).setEase(ease).setDelay(delay);
        LeanTween.move(obj, posIni, vel/2).setEase(ease).setDelay(delay+(vel/2));
    }

    public LTDescr MoveObjectsWithCallBack(GameObject obj, float posx, float posy, float vel, LeanTweenType ease)
    {
        // The descriptor is returned so the caller can attach a completion handler such as
        // setOnComplete.
        LTDescr action = LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setEase(ease);
        return action;
    }

    public LTDescr MoveObjectsWithCallBackDelay(GameObject obj, float posx, float posy, float vel, float delayAux, LeanTweenType ease)
    {
        LTDescr action = LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setEase(ease).setDelay(delayAux);
        return action;
    }

    public LTDescr MoveObjectsWithCallBack(GameObject obj, float posx, float posy, float vel)
    {
        LTDescr action = LeanTween.move(obj, new Vector3(posx, posy, 0), vel);
        return action;
    }

    public void MoveObjectsPingPong(GameObject obj, float posx, float posy, float vel)
    {
        // Ping-pong makes the object travel to the target and back repeatedly instead of stopping
        // there.
        LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setLoopPingPong();
    }

    public void MoveObjectsPingPongWithDelay(GameObject obj, float posx, float posy, float vel, float delay)
    {
        LeanTween.move(obj, new Vector3(posx, posy, 0), vel).setLoopPingPong().setDelay(delay);
    }

    public void RotateObject(GameObject objectToRotate, float angle, float rotateTime)
    {
        // Sets an absolute z angle, then swings back and forth between the current rotation and
        // that angle.
        LeanTween.rotate(objectToRotate, new Vector3(0, 0, angle), rotateTime).setLoopPingPong();
    }

    public void RotateObjectWithPreviousRotation(GameObject objectToRotate, float previousAngle,  float angle, float rotateTime)
    {
        // Snapping to previousAngle first makes the ping-pong swing between previousAngle and
        // angle whatever the object's earlier rotation was.
        objectToRotate.transform.eulerAngles = new Vector3(0, 0, previousAngle);
        LeanTween.rotate(objectToRotate, new Vector3(0, 0, angle), rotateTime).setLoopPingPong();
    }

    public void RotateObjectWithPreviousRotation(GameObject objectToRotate, float previousAngle, float angle, float rotateTime, float delay)
    {
        LeanTween.rotate(objectToRotate, new Vector3(0, 0, previousAngle), rotateTime);
        // This overload tweens to previousAngle instead of snapping; the loop starts after
        // rotateTime + delay, so with rotateTime 1 and delay 0.5 the object turns for 1s, rests
        // 0.5s, then starts swinging.
        LeanTween.rotate(objectToRotate, new Vector3(0, 0, angle), rotateTime).setLoopPingPong().setDelay(rotateTime + delay);
    }

    public void RotateAroundObject(GameObject objectToRotate, float angle, int nLoops, float rotateTime, LeanTweenType ease = LeanTweenType.linear)
    {
        // The turns add up to one relative rotation about z; angle 360 with nLoops 3 gives 1080
        // degrees, three full turns over rotateTime.
        LeanTween.rotateAround(objectToRotate, Vector3.forward, angle*nLoops, rotateTime).setEase(ease);
    }

    public void RotateAroundObjectDelayed(GameObject objectToRotate, float angle, int nLoops, float rotateTime,float delay, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.rotateAround(objectToRotate, Vector3.forward, angle*nLoops, rotateTime).setEase(ease).setDelay(delay);
    }

    public void RotateAroundObjectLoopsPingPong(GameObject objectToRotate, float angle, float rotateTime)
    {
        LeanTween.rotateAround(objectToRotate, Vector3.forward, angle, rotateTime).setLoopPingPong();
    }

    public void RotateAroundObjectLoopsClamp(GameObject objectToRotate, float angle, float rotateTime)
    {
        // Clamp looping restarts each pass from the start instead of reversing, so the object
        // turns the same way every loop.
        LeanTween.rotateAround(objectToRotate, Vector3.forward, angle, rotateTime).setLoopClamp();
    }

    public void RotateObjectToOrigin(GameObject objectToRotate, float rotateTime, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.rotate(objectToRotate, Vector3.zero, rotateTime).setEase(ease);
    }

    public void Shake(GameObject objectToShake, float timeBetweenSides, Vector3 shakeOffset)
    {
        // A ShakeBehaviour is added only when none exists, so repeated calls neither stack shakes
        // nor restart a running one.
        if (!objectToShake.GetComponent<ShakeBehaviour>())
        {
            ShakeBehaviour shakeBehaviour = objectToShake.AddComponent<ShakeBehaviour>();
            shakeBehaviour.StartShake(shakeOffset, timeBetweenSides);
        }
    }

    /// <summary>
    /// The zero defaults are sent to UpdateShake when the caller leaves them out.
    /// </summary>
    public void ModifyShake(GameObject objectToShake, float timeBetweenSides = 0, Vector3 shakeOffset = new Vector3())
    {
        ShakeBehaviour shakeBehaviour = objectToShake.GetComponent<ShakeBehaviour>();
        if (shakeBehaviour)
        {
            shakeBehaviour.UpdateShake(shakeOffset, timeBetweenSides);
        }
    }

    public void StopShake(GameObject objectToStop, float delay = 0)
    {
        // The component is destroyed after delay seconds; the GameObject itself stays.
        Destroy(objectToStop.GetComponent<ShakeBehaviour>(), delay);
    }

    public void ScaleGoAndReturn(GameObject objectToScale, float factor, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        StartCoroutine(ScaleGoAndReturnAnimation(objectToScale,factor,factor,time,ease, 0));
    }

    public void ScaleGoAndReturn(GameObject objectToScale, float xFactor, float yFactor, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        StartCoroutine(ScaleGoAndReturnAnimation(objectToScale, xFactor, yFactor, time, ease, 0));
    }

    public void ScaleGoAndReturnDelayed(GameObject objectToScale, float xFactor, float yFactor, float time, LeanTweenType ease = LeanTweenType.linear,float delay=0)
    {
        StartCoroutine(ScaleGoAndReturnAnimation(objectToScale, xFactor, yFactor, time, ease, delay));
    }

    IEnumerator ScaleGoAndReturnAnimation(GameObject objectToScale, float xFactor, float yFactor, float time, LeanTweenType ease, float delay)
    {
        yield return new WaitForSeconds(delay);
        // originalScale is read while the object is still parented, so it is a local scale
        // relative to that parent.
        Vector3 originalScale = objectToScale.transform.localScale;
        Transform parent = objectToScale.transform.parent;
        // Unparenting keeps the world transform, so localScale now equals the world scale, and the
        // enlarged size below is measured in world space.
        objectToScale.transform.parent = null;
        Vector3 scaledScale = objectToScale.transform.localScale;
        // new Vector3(x, y) has z 0, so the target z scale is 0; with world scale (2,2,2) and
        // factors 1.5 the target is (3,3,0).
        scaledScale.Scale(new Vector3(xFactor,yFactor));
        Scale(objectToScale, scaledScale, time/2, ease);
        yield return new WaitForSeconds(time/2);
        // The parent is restored before the return tween so that originalScale is again read
        // relative to that parent.
        objectToScale.transform.parent = parent;
        Scale(objectToScale, originalScale, time / 2, ease);
    }

    public LTDescr Scale(GameObject objectToScale, Vector3 size, float scaleTime, LeanTweenType ease = LeanTweenType.linear)
    {
        return LeanTween.scale(objectToScale, size, scaleTime).setEase(ease);
    }

    public void ScalePingPong(GameObject objectToScale, Vector3 size, float scaleTime, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.scale(objectToScale, size, scaleTime).setEase(ease).setLoopPingPong();
    }

    public void StartBubbleMovement(GameObject objectToAnimate, float forceFactor, float time = 2, float delay = 0.8f)
    {
        // A new BubbleMotion is added on every call, and the object needs a Rigidbody2D, or
        // GetComponent below returns null and AddForce throws.
        BubbleMotion bubble = objectToAnimate.AddComponent<BubbleMotion>();
        bubble.forceFactor = forceFactor;
        bubble.StartAnimation(time,delay+0.2f);
        // One leftward impulse of size forceFactor is applied at once, while the animation it
        // started waits delay + 0.2 seconds.
        bubble.GetComponent<Rigidbody2D>().AddForce(Vector3.right * forceFactor * -1, ForceMode2D.Impulse);
    }

    public void ScaleAndDissapear(GameObject objectToAnimate, float time)
    {
        // The object doubles in size over the same time it takes to fade out.
        LeanTweenController.getInstance().Scale(objectToAnimate.gameObject, objectToAnimate.transform.localScale * 2, time, LeanTweenType.linear);
        DissapearGameObjectAndAllChilds(objectToAnimate, time);
    }

    public void ScaleAndDissapear(GameObject objectToAnimate, float time, float sizeScale)
    {
        LeanTweenController.getInstance().Scale(objectToAnimate.gameObject, objectToAnimate.transform.localScale * sizeScale, time, LeanTweenType.linear);
        DissapearGameObjectAndAllChilds(objectToAnimate, time);
    }

    public void ScaleToZeroAndDissapear(GameObject objectToAnimate, float time)
    {

        // Shrinks to nothing while fading, and both tweens finish together.
        LeanTweenController.getInstance().Scale(objectToAnimate.gameObject, Vector3.zero, time, LeanTweenType.linear);
        DissapearGameObjectAndAllChilds(objectToAnimate, time);
    }

    public void DissapearGameObjectAndAllChilds(GameObject objectToAnimate, float time, bool text = false)
    {
        // Only objects with a Renderer get an alpha tween, but the walk still goes into every
        // child, so renderer-less containers pass the fade on.
        if (objectToAnimate.GetComponent<Renderer>() != null)
        {
            LeanTween.alpha(objectToAnimate.gameObject, 0, time);
        }
        foreach (Transform child in objectToAnimate.transform)
        {
            // OutlineText is removed from children before they fade; the root's own OutlineText is
            // left in place.
            if (child.GetComponent<OutlineText>() != null)
            {
                Destroy(child.GetComponent<OutlineText>());
            }
            DissapearGameObjectAndAllChilds(child.gameObject, time);
        }
    }

    public void SetAlphaToAllChildsPingPong(GameObject objectToAnimate, float alpha, float time)
    {
        if (objectToAnimate.GetComponent<Renderer>() != null)
        {
            // Each renderer loops between its current alpha and the given alpha.
            LeanTween.alpha(objectToAnimate.gameObject, alpha, time).setLoopPingPong();
        }
        foreach (Transform child in objectToAnimate.transform)
        {
            SetAlphaToAllChildsPingPong(child.gameObject, alpha, time);
        }
    }

    public void SetAlphaToAllChilds(GameObject objectToAnimate, float alpha, float time)
    {
        if (objectToAnimate.GetComponent<Renderer>() != null)
        {
            LeanTween.alpha(objectToAnimate.gameObject, alpha, time);
        }
        foreach (Transform child in objectToAnimate.transform)
        {
            SetAlphaToAllChilds(child.gameObject, alpha, time);
        }
    }

    public void CancelAllChilds(GameObject objectToCancel)
    {
        // Cancels the tweens on each object in the hierarchy, the root and then every descendant
        // in turn.
        LeanTween.cancel(objectToCancel);
        foreach (Transform child in objectToCancel.transform)
        {
            CancelAllChilds(child.gameObject);
        }
    }

    public void GoJumpingToPosition(GameObject objectToAnimate, Vector3 endPosition, float jumpHeight, int nJumps, float time)
    {
        Vector3 posIni = objectToAnimate.transform.position;
        // Only x is split into steps; each jump lands at the starting y, so endPosition.y and
        // endPosition.z are never used.
        float distAux = (endPosition.x - posIni.x) / nJumps;
        float timeAux = time / nJumps;
        for (int i = 0; i < nJumps; i++)
        {
            // Each jump rises to the midpoint of its step and then lands at the step's end; from x
            // 0 to 6 with 3 jumps over 3s the peaks are at 1, 3 and 5, the landings at 2, 4 and 6,
            // and each jump takes 1s.
            LeanTween.move(objectToAnimate, new Vector2(posIni.x + ((distAux * i) + distAux / 2), posIni.y + jumpHeight), timeAux / 2).setDelay(timeAux * i);
            LeanTween.move(objectToAnimate, new Vector2(posIni.x + (distAux * (i + 1)), posIni.y), timeAux / 2).setDelay(timeAux / 2 + timeAux * i);
        }
    }

    public void GoJumpingToPositionEasy(GameObject objectToAnimate, Vector3 endPosition, float jumpHeight, int nJumps, float time)
    {
        Vector3 posIni = objectToAnimate.transform.position;
        float distAux = (endPosition.x - posIni.x) / nJumps;
        float timeAux = time / nJumps;
        for (int i = 0; i < nJumps; i++)
        {
            // easeInQuad on the rise and easeOutQuad on the fall change the feel of each arc, and
            // the timing matches GoJumpingToPosition.
            LeanTween.move(objectToAnimate, new Vector2(posIni.x + ((distAux * i) + distAux / 2), posIni.y + jumpHeight), timeAux / 2).setDelay(timeAux * i).setEase(LeanTweenType.easeInQuad);
            LeanTween.move(objectToAnimate, new Vector2(posIni.x + (distAux * (i + 1)), posIni.y), timeAux / 2).setDelay(timeAux / 2 + timeAux * i).setEase(LeanTweenType.easeOutQuad);
        }
    }

    public void ShootingAnimation(GameObject ge, Vector3 normalScale, float scaleFactor = 0.01f, float tiempo = 0.1f)
    {
        // Squashes by narrowing x and stretching y by scaleFactor, and sets the target z scale to
        // 0.
        LeanTween.scale(ge, new Vector3(ge.transform.localScale.x - scaleFactor, ge.transform.localScale.y + scaleFactor, 0), tiempo);
        // The bounce back to normalScale starts when the squash ends, so the effect lasts twice
        // tiempo.
        LeanTween.scale(ge, normalScale, tiempo).setEase(LeanTweenType.easeOutBounce).setDelay(tiempo);
    }

    public void BalloonAnimation(GameObject ge, float scaleFactor = 0.01f, float tiempo = 0.1f)
    {
        // Widens x and shortens y by scaleFactor, then ping-pongs between that and the current
        // scale to give a pulsing look.
        LeanTween.scale(ge, new Vector3(ge.transform.localScale.x + scaleFactor, ge.transform.localScale.y - scaleFactor, 0), tiempo).setLoopPingPong();
    }

}
