// Replacement for the Summoner UI framework (not the framework): there are no prefabs, so a
// window's elements are blank widgets made for the names that its controller and its module
// declare, and the host fires a window's UIFunction by its name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Summoner.UI
{
    /// <summary>
    /// On a controller's field: the window's element of that name. On a module's field: the value
    /// shown in that element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class UIElementAttribute : Attribute
    {
        public readonly string Name;

        public UIElementAttribute(string name)
        {
            Name = name;
        }

        internal static IEnumerable<(FieldInfo field, string name)> Fields(Type type)
        {
            return type.GetFields().Select(f => (f, f.GetCustomAttribute<UIElementAttribute>()?.Name)).Where(p => p.Name != null);
        }
    }

    /// <summary>
    /// What an element's event calls, fired by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UIFunctionAttribute : Attribute
    {
        public readonly string Name;

        public UIFunctionAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// The module type that a controller shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UILogicModuleAttribute : Attribute
    {
        public readonly Type ModuleType;

        public UILogicModuleAttribute(Type moduleType)
        {
            ModuleType = moduleType;
        }
    }

    public class LogicModuleBase
    {
        public LogicModuleBase(string assetName)
        {
        }
    }

    public class DialogueModuleBase : LogicModuleBase
    {
        public DialogueModuleBase(string itemAssetName, float lifeTime = 0, bool isModel = false, Action<object> callback = null) : base(itemAssetName)
        {
        }
    }

    /// <summary>
    /// A window's elements by name.
    /// </summary>
    public class BindingHolder
    {
        public readonly string Name;

        public readonly Dictionary<string, Component> Elements = new Dictionary<string, Component>();

        public BindingHolder(string name, params Type[] types)
        {
            Name = name;
            foreach (var (field, element) in types.SelectMany(UIElementAttribute.Fields))
            {
                // A module's value is shown as text.
                var type = typeof(Component).IsAssignableFrom(field.FieldType) ? field.FieldType : typeof(Text);
                Elements[element] = new GameObject().AddComponent(type);
            }
        }
    }

    public class UIControllerBase
    {
        private static readonly Dictionary<Type, Type> _controllers = typeof(UIControllerBase).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<UILogicModuleAttribute>() != null)
            .ToDictionary(t => t.GetCustomAttribute<UILogicModuleAttribute>().ModuleType);

        public readonly BindingHolder Holder;

        public readonly List<UIListController> Lists = new List<UIListController>();

        protected LogicModuleBase _module;

        public LogicModuleBase Module => _module;

        public UIControllerBase(BindingHolder holder)
        {
            Holder = holder;
            foreach (var (field, element) in UIElementAttribute.Fields(GetType()))
            {
                field.SetValue(this, holder.Elements[element]);
            }
        }

        /// <summary>
        /// Makes the controller (by default the one whose UILogicModule is the module's type),
        /// sets its module when there is one and starts it.
        /// </summary>
        internal static UIControllerBase Open(string assetName, LogicModuleBase module, Type type = null)
        {
            type ??= _controllers[module.GetType()];
            var holder = new BindingHolder(assetName, type, type.GetCustomAttribute<UILogicModuleAttribute>().ModuleType);
            var controller = (UIControllerBase)Activator.CreateInstance(type, holder);
            if (module != null)
            {
                controller.SetModule(module);
            }
            controller.Start();
            return controller;
        }

        public virtual void Start()
        {
        }

        public virtual void SetModule(LogicModuleBase module)
        {
            _module = module;
            ShowModule();
        }

        public virtual void Update()
        {
            ShowModule();
            foreach (var list in Lists)
            {
                list.Update();
            }
        }

        private void ShowModule()
        {
            if (_module == null)
            {
                return;
            }
            foreach (var (field, element) in UIElementAttribute.Fields(_module.GetType()))
            {
                ((Text)Holder.Elements[element]).text = field.GetValue(_module)?.ToString() ?? "";
            }
        }

        /// <summary>
        /// Calls the UIFunction of that name; false when the window has none.
        /// </summary>
        public bool Fire(string function)
        {
            var method = GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<UIFunctionAttribute>()?.Name == function);
            method?.Invoke(this, null);
            return method != null;
        }

        protected UIListController AddList(string itemAssetName, RectTransform parent, List<LogicModuleBase> modules)
        {
            var list = new UIListController(itemAssetName, parent, modules);
            Lists.Add(list);
            return list;
        }

        protected void CreateDialogue(string assetName, LogicModuleBase module)
        {
            UIRouter.Instance.Windows.Add(Open(assetName, module));
        }

        protected void CloseDialogue()
        {
            UIRouter.Instance.Windows.Remove(this);
        }
    }

    public class UIPanelControllerBase : UIControllerBase
    {
        public UIPanelControllerBase(BindingHolder holder) : base(holder)
        {
        }
    }

    /// <summary>
    /// One item controller per module of its list, in the list's order; it follows the list as it
    /// changes, each time its owner is updated.
    /// </summary>
    public class UIListController
    {
        private readonly string _itemAssetName;

        private List<LogicModuleBase> _modules;

        public readonly RectTransform Parent;

        public readonly List<UIControllerBase> Items = new List<UIControllerBase>();

        public UIListController(string itemAssetName, RectTransform parent, List<LogicModuleBase> modules)
        {
            _itemAssetName = itemAssetName;
            Parent = parent;
            _modules = modules;
        }

        public void SetModule(List<LogicModuleBase> modules)
        {
            Close();
            _modules = modules;
        }

        public void Update()
        {
            if (_modules == null)
            {
                return;
            }
            if (!Items.Select(c => c.Module).SequenceEqual(_modules))
            {
                var made = Items.ToDictionary(c => c.Module);
                Items.Clear();
                Items.AddRange(_modules.Select(m => made.TryGetValue(m, out var c) ? c : UIControllerBase.Open(_itemAssetName, m)));
            }
            foreach (var item in Items)
            {
                item.Update();
            }
        }

        /// <summary>
        /// Removes the items; the next update makes them again from the list.
        /// </summary>
        public void Close()
        {
            Items.Clear();
        }

        public void Dispose()
        {
            Close();
            _modules = null;
        }
    }

    /// <summary>
    /// The open windows in order, the panel first and its dialogues after it.
    /// </summary>
    public class UIRouter
    {
        public static UIRouter Instance { get; } = new UIRouter();

        public readonly List<UIControllerBase> Windows = new List<UIControllerBase>();

        /// <summary>
        /// Opens the panel that the name names ("GameUI" for GameUIController) in place of what
        /// is open; with a null module the controller makes its own.
        /// </summary>
        public void InitPanel(Transform parent, LogicModuleBase module, string name)
        {
            var type = typeof(UIRouter).Assembly.GetTypes().First(t => t.Name == name + "Controller" && t.IsSubclassOf(typeof(UIPanelControllerBase)));
            Windows.Clear();
            Windows.Add(UIControllerBase.Open(name, module, type));
        }

        /// <summary>
        /// One frame: each open window is updated.
        /// </summary>
        public void Update()
        {
            foreach (var window in Windows)
            {
                window.Update();
            }
        }

        public void Backward()
        {
            if (Windows.Count > 0)
            {
                Windows.RemoveAt(Windows.Count - 1);
            }
        }
    }
}
