// Stands in for PlayMaker's action base (FsmStateAction), its variable types (FsmString, FsmBool,
// FsmInt, FsmGameObject over NamedVariable) and the attributes the actions are tagged with.
using System;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public bool Finished { get; private set; }
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual string ErrorCheck() { return string.Empty; }
        public void Finish() { Finished = true; }

        /// <summary>Host-facing: enters the state as PlayMaker does; variables left null are
        /// created first, as the FSM's serializer would load them.</summary>
        public void Enter()
        {
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (typeof(NamedVariable).IsAssignableFrom(f.FieldType) && f.GetValue(this) == null)
                    f.SetValue(this, Activator.CreateInstance(f.FieldType));
            Finished = false;
            OnEnter();
        }
    }

    public abstract class NamedVariable
    {
        public bool UseVariable { get; set; }
        /// <summary>True when set to use a variable: none is ever named here.</summary>
        public bool IsNone { get { return UseVariable; } }
    }

    public class FsmString : NamedVariable
    {
        public string Value = "";
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value;
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value;
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string category) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HelpUrlAttribute : Attribute { public HelpUrlAttribute(string url) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute { }
}
