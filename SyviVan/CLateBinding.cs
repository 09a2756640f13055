/*
 * Wraps one object and reaches its properties and methods by name at run time through reflection's
 * Type.InvokeMember. Each GetProperty, SetProperty and GetMethod call first checks that the
 * wrapped object is not null, and catches any exception. On failure it returns null, or does
 * nothing for SetProperty. The typed Get...Method and Get...Property helpers build on these calls:
 * they turn the result into text with ToString and parse it. Any failure, including a null result,
 * gives false, 0 or an empty string, so callers can never tell a failed call from a genuine
 * default value.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SyviVan
{
    public class CLateBinding
    {
        /// <summary>
        /// Set only by the constructor and cleared by the finalizer; while it is null every call
        /// below returns its default without touching reflection.
        /// </summary>
        private object oLocalInterface;

        public CLateBinding(object LocalInterface)
        {
            oLocalInterface = LocalInterface;
        }
        /// <summary>
        /// Only drops the reference; nothing else is released here.
        /// </summary>
        ~CLateBinding()
        {
            oLocalInterface = null;
        }

        public object GetProperty(string  name)
        {
            try
            {
                if (oLocalInterface == null) return null;

                // With BindingFlags.GetProperty and a null argument array this reads a
                // parameterless property. A missing member, a wrong type or an exception thrown
                // inside the getter all end in the catch below.
                return oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty, null, oLocalInterface, null);
            }
            catch
            {
                // A missing property and a property whose value is null both give null here.
                return null;
            }
        }
         public object GetProperty(string  name, object argument)
        {
            try
            {
                if (oLocalInterface == null) return null;

                // Wraps the single value so that it is passed as one argument, for example an
                // index. A null argument becomes a one-element array holding null, not "no
                // arguments".
                object[] args = { argument };
                return oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty, null, oLocalInterface, args);
            }
            catch
            {
                return null;
            }
        }
        public object GetProperty(string name, object [] arguments)
        {
            try
            {
                if (oLocalInterface == null) return null;

                // The array is passed as is, so a null array reads the property with no arguments.
                return oLocalInterface.GetType().InvokeMember(name, BindingFlags.GetProperty, null, oLocalInterface, arguments);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Any failure is swallowed and nothing is reported, so the caller cannot tell whether the
        /// value was written.
        /// </summary>
        public void SetProperty(string name, object argument)
        {
            try
            {
                if (oLocalInterface == null) return;

                object[] args = { argument };
                oLocalInterface.GetType().InvokeMember(name, BindingFlags.SetProperty, null, oLocalInterface, args);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls a parameterless method by name and returns its result, or null if the call fails.
        /// </summary>
        private object InvokeMember(string name)
        {
            try
            {
                if (oLocalInterface == null) return null;
                return oLocalInterface.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, oLocalInterface, null);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The three InvokeMethod overloads run the matching GetMethod and discard its result,
        /// including the null that signals failure.
        /// </summary>
        public void InvokeMethod(string  name)
        {
            GetMethod(name);
        }
        public void InvokeMethod(string name, object argument)
        {
            GetMethod(name, argument);
        }
        public void InvokeMethod(string name, object[] arguments)
        {
            GetMethod (name, arguments);
        }

        public object GetMethod(string name)
        {
            // The cast selects the array overload with no arguments, rather than the
            // single-argument overload that would pass one null argument.
            return GetMethod(name,(object[]) null);
        }

        public object GetMethod(string name, object argument)
        {
            object[] args = { argument };
            return GetMethod(name, args);
        }
        /// <summary>
        /// All method calls funnel through here, so the null check and catch-all in this overload
        /// cover every GetMethod and typed helper.
        /// </summary>
        public object GetMethod(string name, object[] arguments)
        { 
            try
            {
                if (oLocalInterface == null) return null;
                return oLocalInterface.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, oLocalInterface, arguments);
            }
            catch
            {
                return null;
            }
        }
        public string GetStringMethod(string name)
        {
            try
            {
                // A null result makes ToString throw, and the catch turns that into an empty
                // string. The array overload below reaches the same result with an explicit null
                // check.
                return GetMethod(name).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        public string GetStringMethod(string name, object argument)
        {
            try
            {
                return GetMethod(name,argument).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        public string GetStringMethod(string name, object[] arguments)
        {
            try
            {
                object myString = GetMethod(name, arguments);
                if (myString == null)
                    return string.Empty;

                return myString.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public bool GetBooleanMethod(string name)
        {
            try
            {
                // Boolean.Parse accepts only "True" or "False", ignoring case and surrounding
                // spaces. A bool result prints as "True", so it round-trips, but any other text or
                // a null result gives false.
                return Boolean.Parse(GetMethod(name).ToString() );
            }
            catch 
            {
                return false;
            }
        }
        public bool GetBooleanMethod(string name, object argument)
        {
            try
            {
                return Boolean.Parse(GetMethod(name, argument).ToString());
            }
            catch
            {
                return false;
            }
        }
        public bool GetBooleanMethod(string name, object[] arguments)
        {
            try
            {
                return Boolean.Parse(GetMethod(name, arguments).ToString());
            }
            catch
            {
                return false;
            } 
        }

        public int GetIntegerMethod(string name)
        {
            try
            {
                // Works through text, so an int 42 becomes "42" and then 42. A double result such
                // as 4.5 prints as "4.5", fails to parse and gives 0.
                return Int32.Parse(GetMethod(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public int GetIntegerMethod(string name, object argument)
        {
            try
            {
                return Int32.Parse(GetMethod(name, argument).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public int GetIntegerMethod(string name, object[] arguments)
        {
            try
            {
                return Int32.Parse(GetMethod(name, arguments).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public short GetShortMethod(string name)
        {
            try
            {
                // Values outside the short range overflow. For example, a result of 40000 makes
                // Int16.Parse throw, and the method returns 0.
                return Int16.Parse(GetMethod(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public short GetShortMethod(string name, object argument)
        {
            try
            {
                return Int16.Parse(GetMethod(name, argument).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public short GetShortMethod(string name, object[] arguments)
        {
            try
            {
                return Int16.Parse(GetMethod(name, arguments).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public long GetLongMethod(string name)
        {
            try
            {
                // Any integral result that fits in a long survives the text round trip; anything
                // else gives 0.
                return Int64.Parse(GetMethod(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public long GetLongMethod(string name, object argument)
        {
            try
            {
                return Int64.Parse(GetMethod(name, argument).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public long GetLongMethod(string name, object[] arguments)
        {
            try
            {
                return Int64.Parse(GetMethod(name, arguments).ToString());
            }
            catch
            {
                return 0;
            }
        }

        public bool GetBooleanProperty(string name)
        {
            try
            {
                // Same conversion as GetBooleanMethod, applied to a parameterless property read.
                return Boolean.Parse(GetProperty(name).ToString());
            }
            catch
            {
                return false;
            }
        }
        public string GetStringProperty(string name)
        {
            try
            {
                // The property is read here for the null test and again on the return line, so its
                // getter runs twice.
                object myString = GetProperty(name);
                if (myString == null)
                    return string.Empty;

                return GetProperty(name).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        public int GetIntegerProperty(string name)
        {
            try
            {
                // A null or non-numeric property value, or one outside the int range, gives 0.
                return Int32.Parse(GetProperty(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public short GetShortProperty(string name)
        {
            try
            {
                // The same as GetIntegerProperty but limited to the short range, so 40000 gives 0.
                return Int16.Parse(GetProperty(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
        public long GetLongProperty(string name)
        {
            try
            {
                // The same text round trip as GetLongMethod, applied to a parameterless property.
                return Int64.Parse(GetProperty(name).ToString());
            }
            catch
            {
                return 0;
            }
        }
    }
}
