/*
 * Holds a bucket id and a bucket position id, which defaults to -1.
 */
using UnityEngine;

public class AnswerControllerLengua3b : MonoBehaviour
{
    public int bucketId;
    public int bucketPositionId = -1;
}
