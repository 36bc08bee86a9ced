// Stand-in for the JScript .NET runtime (Microsoft.JScript): script objects, arrays, functions and
// late binding, written from the callers in this repository alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.JScript.Vsa;

namespace Microsoft.JScript
{
    /// <summary>A script object: properties added by name, kept in the order they were added.</summary>
    public class JSObject : ScriptObject
    {
        private readonly OrderedDictionary<string, object> properties = new OrderedDictionary<string, object>();

        public object this[object key]
        {
            get
            {
                object value;
                TryGet(Convert.ToString(key, true), out value);
                return value;
            }
            set
            {
                Put(Convert.ToString(key, true), value);
            }
        }

        internal virtual bool TryGet(string key, out object value)
        {
            return properties.TryGetValue(key, out value);
        }

        internal virtual void Put(string key, object value)
        {
            properties[key] = value;
        }

        internal virtual List<string> Keys()
        {
            return new List<string>(properties.Keys);
        }
    }

    public class ArrayObject : JSObject
    {
        private readonly List<object> elements = new List<object>();

        public int length
        {
            get { return elements.Count; }
        }

        public int push(params object[] args)
        {
            elements.AddRange(args);
            return elements.Count;
        }

        // An array index is a key written as a whole number without sign or leading zeros.
        private static int Index(string key)
        {
            int index;
            return int.TryParse(key, NumberStyles.None, CultureInfo.InvariantCulture, out index)
                && index.ToString(CultureInfo.InvariantCulture) == key ? index : -1;
        }

        internal override bool TryGet(string key, out object value)
        {
            int index = Index(key);
            if (index < 0)
            {
                return base.TryGet(key, out value);
            }
            value = index < elements.Count ? elements[index] : null;
            return index < elements.Count;
        }

        internal override void Put(string key, object value)
        {
            int index = Index(key);
            if (index < 0)
            {
                base.Put(key, value);
                return;
            }
            while (elements.Count <= index)
            {
                elements.Add(null);
            }
            elements[index] = value;
        }

        internal override List<string> Keys()
        {
            List<string> keys = new List<string>();
            for (int index = 0; index < elements.Count; index++)
            {
                keys.Add(index.ToString(CultureInfo.InvariantCulture));
            }
            keys.AddRange(base.Keys());
            return keys;
        }
    }

    public static class GlobalObject
    {
        public static readonly ObjectConstructor Object = new ObjectConstructor();
        public static readonly ArrayConstructor Array = new ArrayConstructor();
    }

    public sealed class ObjectConstructor
    {
        public JSObject CreateInstance(params object[] args)
        {
            return new JSObject();
        }
    }

    public sealed class ArrayConstructor
    {
        public ArrayObject CreateInstance(params object[] args)
        {
            ArrayObject array = new ArrayObject();
            array.push(args);
            return array;
        }
    }

    [Flags]
    public enum JSFunctionAttributeEnum
    {
        None = 0,
        HasThisObject = 1,
        HasEngine = 2,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class JSFunctionAttribute : Attribute
    {
        internal readonly JSFunctionAttributeEnum flags;

        public JSFunctionAttribute(JSFunctionAttributeEnum flags)
        {
            this.flags = flags;
        }
    }

    /// <summary>A function bound to a .NET method: a static script method, or a method of its this.</summary>
    public class ScriptFunction : ScriptObject
    {
        private readonly MethodInfo method;

        internal ScriptFunction(MethodInfo method, VsaEngine engine)
        {
            this.method = method;
            this.engine = engine;
        }

        // The JSFunction attribute asks for this and the engine first; the script's own parameters
        // follow, missing ones null and extra ones dropped, or all the rest for a params array.
        public object Invoke(object thisob, params object[] args)
        {
            JSFunctionAttribute attribute = method.GetCustomAttribute<JSFunctionAttribute>();
            JSFunctionAttributeEnum flags = attribute == null ? JSFunctionAttributeEnum.None : attribute.flags;
            List<object> actual = new List<object>();
            if ((flags & JSFunctionAttributeEnum.HasThisObject) != 0)
            {
                actual.Add(thisob);
            }
            if ((flags & JSFunctionAttributeEnum.HasEngine) != 0)
            {
                actual.Add(engine);
            }
            ParameterInfo[] parameters = method.GetParameters();
            for (int index = 0; actual.Count < parameters.Length; index++)
            {
                if (parameters[actual.Count].IsDefined(typeof(ParamArrayAttribute)))
                {
                    actual.Add(args.Length > index ? args[index..] : new object[0]);
                }
                else
                {
                    actual.Add(index < args.Length ? args[index] : null);
                }
            }
            return method.Invoke(method.IsStatic ? null : thisob, actual.ToArray());
        }
    }

    public static class FunctionDeclaration
    {
        // The stand-in compiles no script text: the function runs the static method that carries
        // the same body.
        public static ScriptFunction JScriptFunctionDeclaration(RuntimeTypeHandle handle, string name, string method_name,
            string[] formal_parameters, JSLocalField[] fields, bool must_save_stack_locals, bool hasArgumentsObject,
            string text, object declaringObject, VsaEngine engine)
        {
            return new ScriptFunction(Type.GetTypeFromHandle(handle).GetMethod(method_name, BindingFlags.Public | BindingFlags.Static), engine);
        }
    }

    public class JSLocalField
    {
        // Compiled methods keep their own locals, so the stand-in needs no slots for them.
        public JSLocalField(string name, RuntimeTypeHandle fieldType, int slotNumber)
        {
        }
    }

    /// <summary>Reads, writes and calls the member <c>name</c> of <c>obj</c>.</summary>
    public class LateBinding
    {
        public object obj;
        private readonly string name;

        public LateBinding(string name)
        {
            this.name = name;
        }

        // A script object's own property comes first; else a .NET property, field or method of
        // that name, a method coming back as a function. A missing member is null.
        public object GetNonMissingValue()
        {
            object value;
            JSObject script = obj as JSObject;
            if (script != null && script.TryGet(name, out value))
            {
                return value;
            }
            Type type = obj.GetType();
            PropertyInfo property = type.GetProperty(name);
            if (property != null)
            {
                return property.GetValue(obj);
            }
            FieldInfo field = type.GetField(name);
            if (field != null)
            {
                return field.GetValue(obj);
            }
            MethodInfo method = type.GetMethod(name);
            return method == null ? null : new ScriptFunction(method, null);
        }

        public void SetValue(object value)
        {
            JSObject script = obj as JSObject;
            if (script != null)
            {
                script.Put(name, value);
                return;
            }
            PropertyInfo property = obj.GetType().GetProperty(name);
            if (property != null)
            {
                property.SetValue(obj, value);
            }
            else
            {
                obj.GetType().GetField(name).SetValue(obj, value);
            }
        }

        public object Call(object[] arguments, bool construct, bool brackets, VsaEngine engine)
        {
            return CallValue(obj, GetNonMissingValue(), arguments, construct, brackets, engine);
        }

        // With brackets this is val[arguments[0]]; else val is called as a function on thisob.
        public static object CallValue(object thisob, object val, object[] arguments, bool construct, bool brackets, VsaEngine engine)
        {
            if (brackets)
            {
                LateBinding member = new LateBinding(Convert.ToString(arguments[0], true));
                member.obj = val;
                return member.GetNonMissingValue();
            }
            return ((ScriptFunction)val).Invoke(thisob, arguments);
        }
    }
}
