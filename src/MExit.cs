/*
 * Exit confirmation dialog: the accept button quits the application, cancel hides the dialog, and
 * the backdrop is drawn at half opacity.
 */
using UnityEngine;

public class MExit : MonoBehaviour
{
	public MButton accessBtn;
	public MButton cancelBtn;
	public MLabel text;


    public GameObject back;


    void Start()
    {
		text.text = "Are you sure?";
		accessBtn.onClick = delegate(MButton a) 
		{
			Application.Quit();
		};

		cancelBtn.onClick = delegate(MButton a)
		{
			gameObject.SetActive(false);
		};

        back.GetComponent<MSprite>().alpha = 0.5f;
	}

	// Update is called once per frame
	void Update () 
    {
	}
}
