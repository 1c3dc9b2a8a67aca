// Substituto do motor: UnityEngine.UI (Text, Image, Button, Toggle, CanvasScaler), Canvas,
// UnityEngine.Events, UnityEngine.EventSystems e UnityEngine.SceneManagement.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// No members in this stub, unlike Unity's Canvas with its render mode and sorting settings.
    /// </summary>
    public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copiar();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> ouvintes = new List<UnityAction>();
        public void AddListener(UnityAction acao) => ouvintes.Add(acao);
        public void RemoveListener(UnityAction acao) => ouvintes.Remove(acao);
        /// <summary>
        /// Runs only listeners added in code; Unity's UnityEvent also runs persistent listeners set
        /// in the editor.
        /// </summary>
        public void Invoke() { foreach (var a in ouvintes.ToList()) a(); }

        internal override UnityEventBase Copiar()
        {
            var c = (UnityEvent)MemberwiseClone();
            c.ouvintes = new List<UnityAction>(ouvintes);
            return c;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> ouvintes = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> acao) => ouvintes.Add(acao);
        public void RemoveListener(UnityAction<T0> acao) => ouvintes.Remove(acao);
        public void Invoke(T0 valor) { foreach (var a in ouvintes.ToList()) a(valor); }

        internal override UnityEventBase Copiar()
        {
            var c = (UnityEvent<T0>)MemberwiseClone();
            c.ouvintes = new List<UnityAction<T0>>(ouvintes);
            return c;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Null when the transform is not a RectTransform in this stub, while Unity's Graphic
        /// always has one.
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool ligado;

        /// <summary>Avisa onValueChanged so quando o valor muda.</summary>
        public bool isOn
        {
            get => ligado;
            set { if (ligado == value) return; ligado = value; onValueChanged.Invoke(value); }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>O EventSystem ativo da cena.</summary>
        public static EventSystem current =>
            Motor.Objetos.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e && e.enabled);

        public void SetSelectedGameObject(GameObject selecionado) => currentSelectedGameObject = selecionado;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>A troca acontece ao fim do quadro.</summary>
        public static void LoadScene(string nome) => Motor.PedirCena(nome);
        public static Scene GetActiveScene() => new Scene { name = Motor.cenaAtiva };
    }
}
