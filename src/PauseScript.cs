using UnityEngine;


public class PauseScript : MonoBehaviour
{

    public GameObject menuLoaderForPause;
	// Use this for initialization
	void Start()
    {
         

	}
	
	// Update is called once per frame
	void Update()
    {
        // GetMouseButton stays true while held, so OnClickPause runs every frame and pause flips
        // each frame.
        if (Input.GetMouseButton(0))
        {
            if (menuLoaderForPause)
            {
                // Requires a LevelThreeMenuLoader component on the assigned object.
                menuLoaderForPause.GetComponent<LevelThreeMenuLoader>().OnClickPause();
            }
            else
            {
                Debug.Log("Pushing the button");
            }
        }

    }
}
