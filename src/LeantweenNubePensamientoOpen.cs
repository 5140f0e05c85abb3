using UnityEngine;
using System.Collections;

/// <summary>
/// The opening half of the thought bubble: the pieces grow in turn, small, middle, then the big one
/// that shows Word.
/// </summary>
public partial class LeantweenNubePensamiento
{
    // Each piece's own size, taken at its first opening (a close leaves it at 0).
    System.Collections.Generic.Dictionary<Transform, Vector3> sizes = new System.Collections.Generic.Dictionary<Transform, Vector3>();

    IEnumerator OpenCloudWithDelay(float sec)
    {
        yield return new WaitForSeconds(sec);

        foreach (Transform child in transform)
        {
            if (!sizes.ContainsKey(child)) sizes[child] = child.localScale;
            Vector3 size = sizes[child];
            float delay = StringCompare.IsEqual(child.name, "Chica") ? 0f : StringCompare.IsEqual(child.name, "Media") ? LittleCloudOpenTime : LittleCloudOpenTime * 2f;
            child.localScale = Vector3.zero;
            LeanTween.scale(child.gameObject, size, LittleCloudOpenTime).setEase(LeanTweenType.easeOutBack).setDelay(delay);

            if (StringCompare.IsEqual(child.name, "Grande"))
            {
                foreach (TextMesh text in child.GetComponentsInChildren<TextMesh>(true))
                {
                    text.text = Word;
                    text.fontSize = NewFontSize;
                }
            }
        }

        if (GetComponent<PolygonCollider2D>() != null)
        {
            GetComponent<PolygonCollider2D>().enabled = Touchable;
        }

        if (IdleCloud)
        {
            IdleMovement(LittleCloudOpenTime * 3f);
        }
    }
}
