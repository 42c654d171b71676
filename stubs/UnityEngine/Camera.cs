// Stands in for Unity's Camera and Screen: orthographic, 1024x768 screen, 100 pixels a unit at size 3.84.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here, whereas Unity's Screen.width and height report the current
        /// window or display resolution.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 3.84f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        // The enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                    // Unity's Camera.main has no such fallback and gives null when no enabled
                    // camera is tagged MainCamera.
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public static Camera[] allCameras { get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.isActiveAndEnabled); } }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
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
    }
}
