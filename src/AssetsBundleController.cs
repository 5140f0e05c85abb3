using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Coordinates the course buttons (planets) of the main menu: one course downloads at a time while
/// the others wait in the queue, the delete mode shakes them all, and canTouch is cleared while an
/// alert of a course is open.
/// </summary>
public class AssetsBundleController : MonoBehaviour {

	public ButtomControllerCourse[] listButtomControllerCourse;
	public bool canTouch = true;
	public bool isDeletingMode = false;

	// The first course is the one downloading; the rest wait their turn.
	private List<GameObject> listAssetDownload = new List<GameObject> ();

	public void NewAssetDownload (GameObject geCourse) {
		listAssetDownload.Add (geCourse);
		if (listAssetDownload.Count == 1) {
			geCourse.GetComponent<ButtomControllerCourse> ().Download ();
		}
	}

	/// <summary>
	/// Called when a course finishes, fails or is cancelled: the courses neither downloading nor
	/// queued leave the queue, and if the first one left, the next starts.
	/// </summary>
	public void FinishedAssetDownload () {
		bool firstFinished = listAssetDownload.Count > 0 && IsFinished (listAssetDownload [0]);
		listAssetDownload.RemoveAll (IsFinished);
		if (firstFinished && listAssetDownload.Count > 0) {
			listAssetDownload [0].GetComponent<ButtomControllerCourse> ().Download ();
		}
	}

	private bool IsFinished (GameObject geCourse) {
		ButtomControllerCourse course = geCourse.GetComponent<ButtomControllerCourse> ();
		return !course.isDownloading && !course.isOnQueue;
	}

	public void DeletingMode (bool deleting) {
		isDeletingMode = deleting;
		foreach (ButtomControllerCourse course in listButtomControllerCourse) {
			if (deleting) {
				course.StartDeleting ();
			} else {
				course.StopDeleting ();
			}
		}
	}

	public void ScaleDownPlanets () {
		foreach (ButtomControllerCourse course in listButtomControllerCourse) {
			course.ScaleDown ();
		}
	}

	/// <summary>
	/// Undoes ScaleDownPlanets: back to the resting scale of 0.2 and full opacity.
	/// </summary>
	public void ResetScalePlanets () {
		foreach (ButtomControllerCourse course in listButtomControllerCourse) {
			LeanTween.cancel (course.gameObject);
			course.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
			LeanTween.alpha (course.gameObject, 1.0f, 0.01f);
		}
	}

	/// <summary>
	/// True while a course plays its load sequence.
	/// </summary>
	public bool isInitializingCourse () {
		foreach (ButtomControllerCourse course in listButtomControllerCourse) {
			if (course.isLocalLoading) {
				return true;
			}
		}
		return false;
	}
}
