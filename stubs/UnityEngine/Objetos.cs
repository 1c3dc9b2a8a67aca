// Substituto do motor (UnityEngine): Object, GameObject, Component, Transform, RectTransform,
// Behaviour e MonoBehaviour, com o ciclo de vida que os scripts esperam (ver Motor.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Campos internos do motor que Instantiate nao copia.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class NaoCopiarAttribute : Attribute { }

    public class Object
    {
        [NaoCopiar] internal bool destruido;
        [NaoCopiar] internal bool aDestruir;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destruido;

        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = !a, bNulo = !b;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object obj ? this == obj : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static Object Instantiate(Object original, Vector3 posicao, Quaternion rotacao)
        {
            GameObject origem = original is Component c ? c.gameObject : (GameObject)original;
            var mapa = new Dictionary<object, object>();
            GameObject copia = Motor.Clonar(origem, mapa);
            copia.name = origem.name + "(Clone)";
            copia.transform.position = posicao;
            Motor.AtualizarArvore(copia);
            return (Object)mapa[original];
        }

        public static void Destroy(Object obj) => Motor.Destruir(obj);

        public static void DontDestroyOnLoad(Object obj) =>
            ((obj as Component)?.gameObject ?? (GameObject)obj).persistente = true;
    }

    public class GameObject : Object
    {
        [NaoCopiar] internal readonly List<Component> componentes = new List<Component>();
        [NaoCopiar] internal bool naCena;
        [NaoCopiar] internal bool persistente;
        internal bool ativoProprio = true;
        public string tag = "Untagged";

        public GameObject(string nome, params Type[] tipos)
        {
            name = nome;
            naCena = !Motor.criandoPrefab;
            var t = (Transform)Activator.CreateInstance(Array.IndexOf(tipos, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            Vincular(t);
            if (naCena) Motor.objetos.Add(this);
            foreach (var tipo in tipos)
                if (tipo != typeof(RectTransform)) AddComponent(tipo);
        }

        internal void Vincular(Component c) { c.gameObject = this; componentes.Add(c); }

        public GameObject gameObject => this;
        public Transform transform => (Transform)componentes[0];
        public bool activeSelf => ativoProprio;
        public bool activeInHierarchy => ativoProprio && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool valor)
        {
            if (ativoProprio == valor) return;
            ativoProprio = valor;
            Motor.AtualizarArvore(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in componentes) if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class => componentes.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type tipo)
        {
            var c = (Component)Activator.CreateInstance(tipo, true);
            Vincular(c);
            if (naCena) Motor.AtualizarComponente(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var o in Motor.objetos) if (o.tag == tag && o.activeInHierarchy && !o.aDestruir) return o;
            return null;
        }
    }

    public class Component : Object
    {
        [NaoCopiar] internal GameObject gameObjectInterno;
        public GameObject gameObject { get => gameObjectInterno; internal set => gameObjectInterno = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        [NaoCopiar] internal Transform pai;
        [NaoCopiar] internal readonly List<Transform> filhos = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => pai;
            set { pai?.filhos.Remove(this); pai = value; value?.filhos.Add(this); }
        }

        public Vector3 position
        {
            get => pai == null ? localPosition : pai.position + localPosition;
            set => localPosition = pai == null ? value : value - pai.position;
        }

        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public IEnumerator GetEnumerator() => filhos.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool habilitado = true;
        public bool enabled
        {
            get => habilitado;
            set { if (habilitado == value) return; habilitado = value; if (gameObject != null && gameObject.naCena) Motor.AtualizarComponente(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NaoCopiar] internal bool acordou, iniciou, ligado;

        public Coroutine StartCoroutine(IEnumerator rotina)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Motor.IniciarRotina(this, rotina);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour dono;
        internal IEnumerator rotina;
        internal object espera;
        internal double ate;
        internal long quadro;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float segundos;
        public WaitForSeconds(float segundos) { this.segundos = segundos; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
