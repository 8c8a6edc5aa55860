/*
 * Drives a share screen: three buttons post a message, an optional link and a header image from
 * the streaming assets folder through Diffusion to Facebook, Twitter or any share target, while
 * two sprites show each network's connection as green or red. A press raises the PlaneScreen blur
 * and hides every visible TextMesh. A completion or cancel result then opens a confirmation panel,
 * drops the blur and re-enables only the meshes it hid. OnDestroy undoes the hiding if no result
 * came.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiffusionCustomDD : MonoBehaviour {
    public Diffusion diffusion;
    public MButton shareToFB;
    public MButton shareToTW;
    public MButton shareToAny;

    public SpriteRenderer fbState;
    public SpriteRenderer twState;

    public GameObject pannelPrefab;

    public String messageToShare = string.Empty;
    public String urlToShare = string.Empty;    
    /// <summary>
    /// Static so text chosen by one instance stays for later ones, and an empty inspector value
    /// never clears it; e.g. a first instance with urlToShare set and a second with none both share
    /// the first link.
    /// </summary>
    static String innerSavedUrlToShare = string.Empty;
    static String innerSavedMessageToShare = string.Empty;

    confirmPannelScript pannel;
    /// <summary>
    /// Holds only the meshes this script hid, so restoring leaves already hidden ones alone; null
    /// once restored.
    /// </summary>
    List<TextMesh> textMeshToDisable;

    void Start() {
        diffusion.eventReceiver = gameObject;
        
        if ( urlToShare != string.Empty ){
            innerSavedUrlToShare = urlToShare;
        }
        if ( messageToShare != string.Empty ){
            innerSavedMessageToShare = messageToShare;
        }


        CheckState();
        // CheckState has just run, then repeats 0.1 s later and every 5 s after, so the indicators
        // follow connection changes while the screen stays open.
        InvokeRepeating("CheckState", 0.1f, 5f);

        shareToFB.onClick = (_) => {
            MScene.instance.getSound("UpSnd").play();
            // An empty message falls back to the default line, an empty link is passed as null,
            // and the image path becomes a file URL.
            diffusion.PostToFacebook((innerSavedMessageToShare == string.Empty)?"Check out this awesome game!":innerSavedMessageToShare, (innerSavedUrlToShare == string.Empty)?null:innerSavedUrlToShare, "file://" + Application.streamingAssetsPath + "/header.png");
            OnShareBtnPressed();
        };
        shareToFB.onDown = (_) => {
            MScene.instance.getSound("DownSnd").play();
        };

        shareToTW.onClick = (_) => {
            MScene.instance.getSound("UpSnd").play();
            diffusion.PostToTwitter((innerSavedMessageToShare == string.Empty) ? "Check out this awesome game!" : innerSavedMessageToShare, (innerSavedUrlToShare == string.Empty) ? null : innerSavedUrlToShare, "file://" + Application.streamingAssetsPath + "/header.png");
            OnShareBtnPressed();
        };
        shareToTW.onDown = (_) => {
            MScene.instance.getSound("DownSnd").play();
        };

        shareToAny.onClick = (_) => {
            MScene.instance.getSound("UpSnd").play();
            diffusion.Share((innerSavedMessageToShare == string.Empty) ? "Check out this awesome game!" : innerSavedMessageToShare, (innerSavedUrlToShare == string.Empty) ? null : innerSavedUrlToShare, "file://" + Application.streamingAssetsPath + "/header.png");
            OnShareBtnPressed();
        };
        shareToAny.onDown = (_) => {
            MScene.instance.getSound("DownSnd").play();
        };


    }

    public void setUpNewMessage(String changeTo){
        messageToShare = changeTo;
        innerSavedMessageToShare = messageToShare;
    }

    public void setUpNewUrl(String changeTo){
        urlToShare = changeTo;
        innerSavedUrlToShare = urlToShare;
    }

    void CheckState() {
        fbState.color = Diffusion.isFacebookConnected() ? Color.green : Color.red;
        twState.color = Diffusion.isTwitterConnected() ? Color.green : Color.red;
    }

    void OnShareBtnPressed() {
        setBlur();

        // Built fresh on each press; looping over a copy lets meshes that were already hidden be
        // removed from the live list mid-loop.
        textMeshToDisable = new List<TextMesh>();
        textMeshToDisable.AddRange(GameObject.FindObjectsOfType<TextMesh>());
        if (textMeshToDisable != null){
            foreach (TextMesh tm in textMeshToDisable.ToArray())
            {
                if (tm.gameObject.renderer.enabled){
                    tm.gameObject.renderer.enabled = false;
                } else {
                    textMeshToDisable.Remove(tm);
                }
            }
        }
    }

    void setBlur(){
        Vector3 newPos = Camera.main.transform.position;
        // Puts the blur quad at the camera's x and y and 2 units lower on z than this object.
        newPos.z = this.transform.position.z - 2.0f;
        GameObject.FindObjectOfType<PlaneScreen>().transform.position = newPos;
        
        PlaneScreen.showBlur = true;
    }

    void setPannel(String msg){
        Debug.Log(msg + "<");
        pannel = MonoBehaviour.FindObjectOfType<confirmPannelScript>();
        // Reuses a panel already in the scene, so repeated results update one panel instead of
        // stacking copies.
        if (pannel == null) {
            pannel = ((GameObject) Instantiate(pannelPrefab)).GetComponent<confirmPannelScript>();
        }
        pannel.text = msg;

        PlaneScreen.showBlur = false;
        if (textMeshToDisable != null){
            foreach (TextMesh tx in textMeshToDisable)
            {
                tx.gameObject.renderer.enabled = true;
            }
            // Cleared so OnDestroy or a later result cannot enable these meshes again.
            textMeshToDisable = null;
        }
    }

    void OnCompleted(DiffusionPlatform platform) {
        Debug.Log("Thanks for sharing on " + platform.ToString());

        string text;

        if (platform == DiffusionPlatform.Twitter || platform == DiffusionPlatform.Facebook){
            // E.g. Facebook gives "Thanks for sharing\non Facebook"; any other platform gets the
            // plain line.
            text = "Thanks for sharing\non " + platform.ToString();
        } else {
            text = "Thanks for sharing";
        }

        setPannel(text);
    }

    void OnCancelled() {
        Debug.Log("User cancelled!");

        setPannel("Sharing cancelled");
    }

    void ResetColor() {
        Camera.main.backgroundColor = Color.blue;
    }

    void OnDestroy(){
        PlaneScreen.showBlur = false;
        // Restores the blur flag and hidden meshes if this object goes away while a share is
        // pending.
        if (textMeshToDisable != null){
            foreach (TextMesh tx in textMeshToDisable)
            {
                tx.gameObject.renderer.enabled = true;
            }
        }
    }
}
