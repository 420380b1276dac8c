// Stand-in for the Unity engine's devices and native parts (Camera, audio, physics, GUISkin, the
// Android Java bridge): plain values the scripts set and read. Nothing is rendered or heard, the
// physics world has no colliders, and there is no Java VM.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool isOrthoGraphic;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }

    public class GUISkin : Object
    {
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => throw new NotSupportedException("no Java VM here");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw new NotSupportedException("no Java VM here");

        public T GetStatic<T>(string fieldName) => throw new NotSupportedException("no Java VM here");
    }
}
