using UnityEngine;

public class destroy : MonoBehaviour
{
  /// <summary>
  /// An empty public constructor. Unity creates MonoBehaviours itself, so this adds no setup.
  /// </summary>
  public destroy (){}
  void Start ()
  {
    // Destroys the parent, not this object, 1.83 s after spawn. A parent must exist.
    Invoke("destroyThis",1.83f);
  }

  void destroyThis()
  {
    Destroy(transform.parent.gameObject);
  }
}
