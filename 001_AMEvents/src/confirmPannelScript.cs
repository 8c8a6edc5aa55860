using UnityEngine;

/// <summary>
/// Confirmation panel centred on the camera whose close button destroys it; Update copies the
/// public text into the label whenever they differ, so text set right after creation still shows.
/// </summary>
public class confirmPannelScript : MonoBehaviour {

    public MButton closeBtn;

    public MLabel textLabel;
    public string text;

	void Start () {
        Vector3 closPos = Camera.main.transform.position;
        closPos.z = transform.position.z;
        transform.position = closPos;

        closeBtn.onClick = (_) =>
        {
            // The sound still plays because Destroy takes effect only at the end of the frame.
            Destroy(gameObject);
            if (MScene.instance.getSound("UpSnd") != null)
            {
                MScene.instance.getSound("UpSnd").play();
            }

        };
        closeBtn.onDown = (_) =>
        {
            if (MScene.instance.getSound("DownSnd") != null)
            {
                MScene.instance.getSound("DownSnd").play();
            }

        };
    }

    void Update() {
        if (textLabel.text != text){
            textLabel.text = text;
        }
        Debug.Log(text);
    }

}
