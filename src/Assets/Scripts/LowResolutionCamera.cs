/*
 * Renders the attached camera into a point-filtered texture 480 pixels high, then draws that
 * texture full screen through a child camera, which gives a pixelated image.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class LowResolutionCamera : MonoBehaviour {
    /// <summary>
    /// Replaced in Start by a width derived from the screen's aspect ratio.
    /// </summary>
    int width = 540;

    int height = 480;


    RenderTexture renderTexture;
    Material material;


    void Start() {
        // Keeps the screen's aspect ratio. On a 1920x1080 screen, 480/1080*1920 = 853.3, which
        // truncates to 853.
        width = (int) (((float) height / Screen.height) * Screen.width);

        renderTexture = new RenderTexture(width, height, 24);
        renderTexture.useMipMap = false;
        // Point filtering keeps each texel a hard-edged block when the texture is stretched.
        renderTexture.filterMode = FilterMode.Point;
        var cam = GetComponent<Camera>();
        cam.targetTexture = renderTexture;

        material = new Material(Shader.Find("Unlit/Texture"));

        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.parent = transform;
        camera.CopyFrom(cam);
        camera.targetTexture = null;
        camera.cullingMask = -1;
        camera.clearFlags = CameraClearFlags.Depth;
        camera.depth = -3;
        CommandBuffer command = new CommandBuffer();
        command.Blit(renderTexture, BuiltinRenderTextureType.CameraTarget);
        // After the child camera finishes, this copies the low-resolution image over its output.
        camera.AddCommandBuffer(CameraEvent.AfterEverything, command);
    }
}
