using UnityEngine;

/// <summary>
/// Full-screen backdrop that sits right below the modal top window and blocks the UI under it.
/// </summary>
public class DarkModal : MonoBehaviour
{
	public void Show(EgoWindow parent)
	{
		Transform target = parent.transform;
		if(transform.parent != target.parent)
		{
			transform.SetParent(target.parent, false);
		}
		gameObject.SetActive(true);

		// Taking this object out shifts the later siblings down by one.
		int parentIndex = target.GetSiblingIndex();
		transform.SetSiblingIndex(transform.GetSiblingIndex() < parentIndex ? parentIndex - 1 : parentIndex);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
