/*
 * Captures a screenshot by rendering every enabled camera that carries a ScreenshotCamera
 * component into one render texture in depth order. It then reads the pixels into a Texture2D,
 * writes them out as PNG and raises screenshotSaved with the path. The capture runs in a coroutine
 * after the frame ends, and the last texture and path stay readable through the screenshot and
 * screenshotFilePath properties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ScreenshotManager : Singleton<ScreenshotManager> {

    public event System.Action<string> screenshotSaved;

    public const string DEFAULT_FILENAME = "screenshot";
    /// <summary>
    /// A width or height of zero or less is replaced with the screen size, so zeros on a 1920 by
    /// 1080 screen become 1920 by 1080; once filled in, those numbers stay.
    /// </summary>
    public Rect captureArea = new Rect(0, 0, 0, 0);
    public Texture2D screenshot { get { return _screenshot; } }
    public string screenshotFilePath { get { return _screenshotFilePath; } }

    private Texture2D _screenshot;
    private string _screenshotFilePath;
    private Camera[] _captureCameras;
    private bool _initialized = false;

    void Start () {
        Init();
    }

    public void Init() {
        if (_initialized)
        {
            return;
        }
        DontDestroyOnLoad(this);
        UpdateCaptureCameras();
        _CheckCaptureArea();
        _initialized = true;
    }

    public void UpdateCaptureCameras() {
        List<Camera> captureCameras = new List<Camera>();
        foreach (Camera cam in Camera.allCameras) {
            if (cam.GetComponent<ScreenshotCamera>() != null) {
                captureCameras.Add(cam);
            }
        }
        // Sorted by ascending depth, so cameras with higher depth render later and draw over
        // earlier ones.
        captureCameras.Sort((Camera c1, Camera c2) => { return c1.depth.CompareTo(c2.depth); });
        _captureCameras = captureCameras.ToArray();
    }

    public void TakeScreenshot(string filePath = "") {
        if (string.IsNullOrEmpty(filePath)) {
            // The default path is screenshot.png under persistentDataPath.
            filePath = Application.persistentDataPath + "/" + DEFAULT_FILENAME + ".png";
        }
        StartCoroutine(_TakeScreenshot(filePath));
    }

    private void _CheckCaptureArea () {
        if (captureArea.width <= 0) {
            captureArea.width = Screen.width;
        }
        if (captureArea.height <= 0) {
            captureArea.height = Screen.height;
        }
    }

    private IEnumerator _TakeScreenshot (string filePath) {
        yield return new WaitForEndOfFrame();
        _CheckCaptureArea();
        UpdateCaptureCameras();
        // Frees the previous capture before replacing it.
        Destroy(_screenshot);
        _screenshot = new Texture2D ((int)captureArea.width, (int)captureArea.height);
        RenderTexture rt = new RenderTexture ((int)captureArea.width, (int)captureArea.height, 24);
        foreach (Camera cam in _captureCameras) {
            cam.targetTexture = rt;
            cam.Render ();
            cam.targetTexture = null;
        }
        RenderTexture.active = rt;
        // ReadPixels reads from the active render texture, which is why rt is made active just
        // before.
        _screenshot.ReadPixels(captureArea, 0, 0);
        _screenshot.Apply();
        RenderTexture.active = null;
        Destroy(rt);

        byte[] bytes = _screenshot.EncodeToPNG ();
        File.WriteAllBytes (filePath, bytes);
        _screenshotFilePath = filePath;
        if (screenshotSaved != null) {
            screenshotSaved(filePath);
        }
    }
}
