/*
 * Shows a full-screen capture of the game as a backdrop quad: at start it copies the rendered
 * frame into a texture, and each frame it shows or hides the quad by the static showBlur flag that
 * other scripts set. Each time it is shown, the quad is rescaled to the screen's aspect ratio.
 */
using UnityEngine;
using System.Collections;

public class PlaneScreen : MonoBehaviour {

    public static bool showBlur = false;

    private bool resized;
    Texture2D tex;

    void Start() {
        tex = new Texture2D(Screen.width, Screen.height);
        //The screenShotQuad should be on back
        renderer.sortingLayerID = 4;
        renderer.sortingOrder = 10;
        // Hidden before the capture so the quad stays out of its own screenshot.
        renderer.enabled = false;
        refreshBlur();
    
    }
          
    void Update() {
        if (showBlur){
            placeBlur();
        } else {
            releaseBlur();
        }

    }

    public void FixAspectRatio(float width, float height)
    {
        //under Assumption that quad's major axis are x and y axes

        // Reset the obj scale to default value i.e.
        transform.localScale = Vector3.one;
        // E.g. a 1920 by 1080 screen gives 0.5625; in landscape the x scale is divided by it,
        // widening the quad, in portrait multiplied. The negative values mirror the quad.
        float worldScreenSizeRatio =  Mathf.Min(height,width) / Mathf.Max(height,width);
        float scaling = Mathf.Max(MApplication.instance.worldViewArea.width / renderer.bounds.size.y, MApplication.instance.worldViewArea.height / renderer.bounds.size.x);
        if ( Screen.width > Screen.height){
            //if it's landscape mode
            transform.localScale = new Vector3(-scaling  / worldScreenSizeRatio , 1, -scaling);
        } else {            
            transform.localScale = new Vector3(-scaling * worldScreenSizeRatio, 1, -scaling);
        }
        
    }


    public void refreshBlur(){
        StartCoroutine("blur");
    }

    public void placeBlur(){
        FixAspectRatio(Screen.width, Screen.height);
        renderer.enabled = true;
    }

    public void releaseBlur(){
        renderer.enabled = false;
    }

    IEnumerator blur() {

        // ReadPixels needs the finished frame, so the capture waits until rendering ends.
        yield return new WaitForEndOfFrame();
        if (tex == null){tex = new Texture2D (Screen.width, Screen.height); }
        tex.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);
        tex.Apply ();
        renderer.material.SetTexture("_Texture", tex);
        FixAspectRatio(Screen.width, Screen.height);
    }
}
