// Substituto do motor (UnityEngine): camera, luz, qualidade, materiais, texturas, animacoes e audio.
// Nada e desenhado; o som vira uma linha impressa, ao volume de AudioListener.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;

        /// <summary>A camera ativa marcada MainCamera.</summary>
        public static Camera main =>
            Motor.Objetos.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        public void ResetWorldToCameraMatrix() { }
        public void ResetProjectionMatrix() => projectionMatrix = Matrix4x4.identity;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public LightShadows shadows = LightShadows.Hard;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor = Color.white;
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        public static ShadowQuality shadows = ShadowQuality.All;
    }

    public static class GL
    {
        public static bool invertCulling;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Animation : Behaviour
    {
        public string tocando;
        public void Play(string nome) => tocando = nome;
    }

    public class Animator : Behaviour
    {
        public string ultimoGatilho;
        public void SetTrigger(string nome) => ultimoGatilho = nome;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void Play() => Tocar(clip, volume);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 posicao, float volume = 1) => Tocar(clip, volume);

        /// <summary>Imprime o som; nada a volume zero.</summary>
        static void Tocar(AudioClip clip, float volume)
        {
            if (clip && volume * AudioListener.volume > 0) Console.WriteLine("[som] " + clip.name);
        }
    }
}
