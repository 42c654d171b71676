// Stands in for Unity's Camera and Screen: orthographic, 1024x768 screen, 100 pixels a unit at size 3.84.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static float dpi { get { return 96; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 3.84f, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public int cullingMask = -1;

        // The enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public static Camera[] allCameras { get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.isActiveAndEnabled); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        // Screen mapping used also when the scene has no camera (a default one at (0, 0, -10)).
        internal static Vector3 ToScreen(Camera c, Vector3 world)
        {
            Vector3 p = c != null ? c.transform.position : new Vector3(0, 0, -10);
            float k = Screen.height / 2f / (c != null ? c.orthographicSize : 3.84f);
            return new Vector3((world.x - p.x) * k + Screen.width / 2f, (world.y - p.y) * k + Screen.height / 2f, world.z - p.z);
        }

        internal static Vector3 ToWorld(Camera c, Vector3 screen)
        {
            Vector3 p = c != null ? c.transform.position : new Vector3(0, 0, -10);
            float k = Screen.height / 2f / (c != null ? c.orthographicSize : 3.84f);
            return new Vector3((screen.x - Screen.width / 2f) / k + p.x, (screen.y - Screen.height / 2f) / k + p.y, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ToScreen(this, position); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ToWorld(this, position); }
        public Vector3 WorldToViewportPoint(Vector3 position) { return ScreenToViewportPoint(WorldToScreenPoint(position)); }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(ViewportToScreenPoint(position)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
    }

    // UI rects live in world space (the Canvas root is scaled to units), so screen points map through the camera.
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return Camera.ToScreen(cam != null ? cam : Camera.main, worldPoint); }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            cam = cam != null ? cam : Camera.main;
            float camZ = cam != null ? cam.transform.position.z : -10;
            worldPoint = Camera.ToWorld(cam, new Vector3(screenPoint.x, screenPoint.y, rect.position.z - camZ));
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 w;
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out w);
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 p;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
            return rect.rect.Contains(p);
        }
    }
}
