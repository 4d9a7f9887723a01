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
        // GetMouseButtonDown is true only on the frame the press begins, so a tap toggles pause once.
        if (Input.GetMouseButtonDown(0))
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
