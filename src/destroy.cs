/*
 * Destroys its parent object, and itself with it, 1.83 seconds after start.
 */
using UnityEngine;

public class destroy : MonoBehaviour
{
  void Start ()
  {
    Invoke("destroyThis",1.83f);
  }

  void destroyThis()
  {
    Destroy(transform.parent.gameObject);
  }
}
