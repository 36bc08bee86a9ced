// Stand-in for the JScript .NET runtime (Microsoft.JScript): conversions, equality, typeof and
// for-in, written from the callers in this repository alone.
using System;
using System.Collections;
using System.Globalization;

namespace Microsoft.JScript
{
    using Microsoft.JScript.Vsa;

    public static class Convert
    {
        public static object ToObject(object value, VsaEngine engine)
        {
            return value;
        }

        public static object ToForInObject(object value, VsaEngine engine)
        {
            return value;
        }

        internal static bool IsNumber(object value)
        {
            TypeCode code = System.Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        // JScript truth: null, false, 0, NaN and "" are false; every object is true.
        public static bool ToBoolean(object value, bool explicitConversion)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            if (value is string)
            {
                return ((string)value).Length != 0;
            }
            if (IsNumber(value))
            {
                double number = ToNumber(value);
                return number != 0 && !double.IsNaN(number);
            }
            return true;
        }

        internal static double ToNumber(object value)
        {
            if (value == null)
            {
                return 0;
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            string text = value as string;
            if (text != null)
            {
                double number;
                text = text.Trim();
                if (text.Length == 0)
                {
                    return 0;
                }
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.NaN;
            }
            return IsNumber(value) ? System.Convert.ToDouble(value, CultureInfo.InvariantCulture) : double.NaN;
        }

        public static string ToString(object value, bool explicitOK)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (IsNumber(value))
            {
                return ToNumber(value).ToString("R", CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        // Int32 truncates toward zero as JScript does, and NaN or infinity gives 0.
        public static object Coerce2(object value, TypeCode target, bool truncationPermitted)
        {
            double number = ToNumber(value);
            if (target == TypeCode.Int32)
            {
                return double.IsNaN(number) || double.IsInfinity(number) ? 0 : unchecked((int)(long)Math.Truncate(number));
            }
            return System.Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
        }
    }

    public class Equality
    {
        // The operator token is 54, JScript's ==, the only one its callers pass.
        public Equality(int operatorTok)
        {
        }

        public bool EvaluateEquality(object v1, object v2)
        {
            return JScriptEquals(v1, v2);
        }

        // JScript ==: null equals only null; two strings compare as text; other primitives compare
        // as numbers; objects by identity.
        public static bool JScriptEquals(object v1, object v2)
        {
            if (v1 == null || v2 == null || ReferenceEquals(v1, v2))
            {
                return ReferenceEquals(v1, v2);
            }
            if (v1 is string && v2 is string)
            {
                return string.Equals(v1, v2);
            }
            if ((v1 is string || v1 is bool || Convert.IsNumber(v1)) && (v2 is string || v2 is bool || Convert.IsNumber(v2)))
            {
                return Convert.ToNumber(v1) == Convert.ToNumber(v2);
            }
            return false;
        }
    }

    public static class Typeof
    {
        public static string JScriptTypeof(object value)
        {
            if (value is string)
            {
                return "string";
            }
            if (value is bool)
            {
                return "boolean";
            }
            if (value is ScriptFunction)
            {
                return "function";
            }
            return value != null && Convert.IsNumber(value) ? "number" : "object";
        }
    }

    public static class ForIn
    {
        // The keys of a script object, an array's indices first and in order.
        public static IEnumerator JScriptGetEnumerator(object obj)
        {
            return ((JSObject)obj).Keys().GetEnumerator();
        }
    }
}
