using UnityEngine;

public class TouchSystem : MonoBehaviour
{
    void Update()
    {
        #region Touch Selection

        // Each new touch is cast from the main camera, and the first collider hit gets
        // OnMouseDown, so mouse-style handlers also work on touch; a collider without one is
        // ignored.
        RaycastHit hit = new RaycastHit();
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }

            }
        }
        #endregion
    }
}
