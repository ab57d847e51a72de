// Stand-in for the Java VM behind JNI: the Java objects, classes, method and field ids that JNI handles stand for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace JavaSide
{
	public delegate object Body (JObject self, object[] args);

	public class JObject
	{
		public JClass Class;
		// The managed object this Java object stands for, when managed code made it.
		public Java.Lang.Object Peer;
		public override string ToString () => Class.Name.Replace ('/', '.') + "@" + GetHashCode ().ToString ("x");
	}

	public sealed class JString : JObject
	{
		public readonly string Value;
		public JString (string value) { Value = value; Class = JavaVm.Find ("java/lang/String"); }
		public override string ToString () => Value;
		public override bool Equals (object o) => o is JString s && s.Value == Value;
		public override int GetHashCode () => Value.GetHashCode ();
	}

	// java.lang.Integer, Long, Boolean, Double and java.math.BigDecimal values.
	public sealed class JBox : JObject
	{
		public object Value;
		public override string ToString () => Value is bool b ? (b ? "true" : "false") : Convert.ToString (Value, System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals (object o) => o is JBox x && x.Class == Class && Equals (x.Value, Value);
		public override int GetHashCode () => Value == null ? 0 : Value.GetHashCode ();
	}

	public sealed class JArray : JObject { public JObject[] Items; }

	public sealed class JList : JObject
	{
		public readonly List<JObject> Items = new List<JObject> ();
		public override string ToString () => "[" + string.Join (", ", Items.Select (i => i == null ? "null" : i.ToString ())) + "]";
	}

	public sealed class JMap : JObject
	{
		public readonly Dictionary<JObject, JObject> Items = new Dictionary<JObject, JObject> ();
		public override string ToString () => "{" + string.Join (", ", Items.Select (p => p.Key + "=" + p.Value)) + "}";
	}

	public sealed class JEnum : JObject
	{
		public string Name;
		public int Ordinal;
		public override string ToString () => Name;
	}

	public sealed class JMethod
	{
		public JClass Owner;
		public string Name, Sig, Ret;
		public string[] Params;
		public bool Static;
		public Body Body;
	}

	public sealed class JField
	{
		public JClass Owner;
		public string Name, Sig;
		public JObject Value;
	}

	public sealed class JClass : JObject
	{
		public readonly string Name;
		public JClass Super;
		public bool IsInterface;
		public readonly List<JClass> Interfaces = new List<JClass> ();
		public Func<JObject> Alloc;
		public Type ManagedType;
		internal readonly Dictionary<string, JMethod> Methods = new Dictionary<string, JMethod> ();
		internal readonly Dictionary<string, JField> Fields = new Dictionary<string, JField> ();

		public JClass (string name) { Name = name; }

		public JClass Method (string name, string sig, Body body) => Add (name, sig, body, false);
		public JClass Static (string name, string sig, Body body) => Add (name, sig, body, true);

		JClass Add (string name, string sig, Body body, bool isStatic)
		{
			var ps = JavaVm.ParseSig (sig, out string ret);
			Methods [name + sig] = new JMethod { Owner = this, Name = name, Sig = sig, Ret = ret, Params = ps, Static = isStatic, Body = body };
			return this;
		}

		public JClass Field (string name, string sig, JObject value)
		{
			Fields [name] = new JField { Owner = this, Name = name, Sig = sig, Value = value };
			return this;
		}

		// A concrete method in this class or its supers first, else a declaration from the interfaces.
		public JMethod FindMethod (string name, string sig, bool isStatic)
		{
			for (var k = this; k != null; k = k.Super)
				if (k.Methods.TryGetValue (name + sig, out var m) && m.Static == isStatic && m.Body != null)
					return m;
			return isStatic ? null : Declared (name + sig);
		}

		JMethod Declared (string key)
		{
			if (Methods.TryGetValue (key, out var m) && !m.Static)
				return m;
			foreach (var i in Interfaces)
				if ((m = i.Declared (key)) != null)
					return m;
			return Super?.Declared (key);
		}

		/// <summary>
		/// Array classes reach only themselves and java/lang/Object here; in Java, String[] is also
		/// assignable to Object[], Cloneable and Serializable.
		/// </summary>
		public bool IsAssignableTo (JClass other)
		{
			if (other == this || other.Name == "java/lang/Object")
				return true;
			return (Super != null && Super.IsAssignableTo (other)) || Interfaces.Any (i => i.IsAssignableTo (other));
		}

		public JObject New ()
		{
			var k = this;
			while (k.Alloc == null)
				k = k.Super;
			var o = k.Alloc ();
			o.Class = this;
			return o;
		}

		public override string ToString () => (IsInterface ? "interface " : "class ") + Name.Replace ('/', '.');
	}

	// The class table, the reference table and the calls between managed code and the Java-side stand-ins.
	public static partial class JavaVm
	{
		static readonly object sync = new object ();
		static readonly Dictionary<string, JClass> classes = new Dictionary<string, JClass> ();
		static readonly Dictionary<IntPtr, JObject> refs = new Dictionary<IntPtr, JObject> ();
		static readonly Dictionary<IntPtr, object> ids = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<Type, JClass> managed = new Dictionary<Type, JClass> ();
		static long next = 0x10000;

		// Every call a Java-side stand-in receives, in order, as "class.method(args)".
		public static readonly List<string> Calls = new List<string> ();

		static JavaVm ()
		{
			DefineJavaLang ();
			DefineGarrinia ();
			DefineFlurry ();
		}

		public static void Log (string cls, string method, params object[] args)
		{
			string line = cls + "." + method + "(" + string.Join (", ", args.Select (a => a == null ? "null" : a.ToString ())) + ")";
			lock (Calls)
				Calls.Add (line);
			Console.Error.WriteLine ("JavaSide: " + line);
		}

		public static JClass Define (string name, string super = "java/lang/Object", Func<JObject> alloc = null, params string[] interfaces)
		{
			var c = new JClass (name) { Alloc = alloc, Super = super == null ? null : Find (super) };
			foreach (var i in interfaces)
				c.Interfaces.Add (Find (i));
			lock (sync) {
				classes [name] = c;
				classes.TryGetValue ("java/lang/Class", out c.Class);
			}
			return c;
		}

		public static JClass Interface (string name, params string[] supers)
		{
			var c = Define (name, null, null, supers);
			c.IsInterface = true;
			return c;
		}

		public static JClass Find (string name)
		{
			lock (sync)
				return classes.TryGetValue (name, out var c) ? c : null;
		}

		public static JClass FindOrThrow (string name)
		{
			return Find (name) ?? throw new Java.Lang.ClassNotFoundException (name.Replace ('/', '.'));
		}

		#region references and ids
		/// <summary>
		/// Handles here live until DeleteRef; JNI frees local references when the native method
		/// returns.
		/// </summary>
		public static IntPtr NewRef (JObject o)
		{
			if (o == null)
				return IntPtr.Zero;
			lock (sync) {
				var h = new IntPtr (++next);
				refs [h] = o;
				return h;
			}
		}

		public static JObject Deref (IntPtr h)
		{
			if (h == IntPtr.Zero)
				return null;
			lock (sync)
				return refs.TryGetValue (h, out var o) ? o : throw new InvalidOperationException ("JNI ERROR: invalid reference 0x" + h.ToString ("x"));
		}

		public static void DeleteRef (IntPtr h)
		{
			lock (sync)
				refs.Remove (h);
		}

		// Method and field id lookups made on this thread.
		[ThreadStatic] public static int Lookups;

		/// <summary>
		/// Each lookup gives a new id, even for the same member; a real VM returns the same
		/// jmethodID or jfieldID every time.
		/// </summary>
		internal static IntPtr NewId (object m)
		{
			Lookups++;
			lock (sync) {
				var h = new IntPtr (++next);
				ids [h] = m;
				return h;
			}
		}

		internal static T Id<T> (IntPtr id) where T : class
		{
			lock (sync)
				return ids.TryGetValue (id, out var m) && m is T t ? t : throw new InvalidOperationException ("JNI ERROR: invalid " + typeof (T).Name + " id 0x" + id.ToString ("x"));
		}
		#endregion

		public static string[] ParseSig (string sig, out string ret)
		{
			var ps = new List<string> ();
			int i = 1;
			while (sig [i] != ')')
				ps.Add (NextType (sig, ref i));
			i++;
			ret = NextType (sig, ref i);
			return ps.ToArray ();
		}

		static string NextType (string sig, ref int i)
		{
			int start = i;
			while (sig [i] == '[')
				i++;
			if (sig [i] == 'L')
				i = sig.IndexOf (';', i);
			i++;
			return sig.Substring (start, i - start);
		}

		// Runs a Java method with Java-side values: strings are C# strings, primitives are C# values, the rest JObjects.
		public static object Invoke (JMethod m, JObject self, object[] args, bool virtualCall)
		{
			if (!m.Static) {
				if (self == null)
					throw new Java.Lang.NullPointerException ("Attempt to invoke method " + m.Name + m.Sig + " on a null object reference");
				if (virtualCall)
					m = self.Class.FindMethod (m.Name, m.Sig, false) ?? throw new Java.Lang.NoSuchMethodError (m.Name + m.Sig);
			}
			if (m.Body == null)
				throw new Java.Lang.AbstractMethodError (m.Owner.Name.Replace ('/', '.') + "." + m.Name + m.Sig);
			if (args.Length != m.Params.Length)
				throw new Java.Lang.Error (string.Format ("JNI ERROR: {0}{1} takes {2} arguments, {3} given", m.Name, m.Sig, m.Params.Length, args.Length));
			return m.Body (self, args);
		}

		// Calls a method by name and signature on a Java object, as Java code does (virtual dispatch).
		public static object CallVirtual (JObject self, string name, string sig, params object[] args)
		{
			var m = self?.Class.FindMethod (name, sig, false) ?? throw new Java.Lang.NoSuchMethodError (name + sig);
			return Invoke (m, self, args, false);
		}

		// Converts JNI arguments to Java-side values following the method's parameter types.
		internal static object[] FromJValues (JMethod m, JValue[] args)
		{
			if (args.Length != m.Params.Length)
				throw new Java.Lang.Error (string.Format ("JNI ERROR: {0}{1} takes {2} arguments, {3} given", m.Name, m.Sig, m.Params.Length, args.Length));
			var r = new object [args.Length];
			for (int i = 0; i < args.Length; i++) {
				string p = m.Params [i];
				var a = args [i];
				bool isRef = p [0] == 'L' || p [0] == '[';
				// Mismatched arguments throw Java.Lang.Error here; a real VM checks them only
				// under CheckJNI, which aborts the process.
				if (isRef != a.IsReference)
					throw new Java.Lang.Error (string.Format ("JNI ERROR: argument {0} of {1}{2} is {3}, a {4} was given", i + 1, m.Name, m.Sig, p, a.IsReference ? "reference" : "primitive"));
				if (!isRef) {
					// C, S, F and D parameters all come out as int cut from the long slot; a real
					// VM reads a char, short, float or double.
					r [i] = p == "Z" ? (object) (a.j != 0) : p == "B" ? (sbyte) a.j : p == "I" ? (int) a.j : p == "J" ? a.j : (object) (int) a.j;
					continue;
				}
				var o = Deref (a.l);
				if (o != null && p [0] == 'L' && Find (p.Substring (1, p.Length - 2)) is JClass pc && !o.Class.IsAssignableTo (pc))
					throw new Java.Lang.Error (string.Format ("JNI ERROR: argument {0} of {1}{2} is a {3}, not a {4}", i + 1, m.Name, m.Sig, o.Class.Name, pc.Name));
				r [i] = o is JString s && p == "Ljava/lang/String;" ? s.Value : (object) o;
			}
			return r;
		}

		public static JObject ToJava (object v)
		{
			switch (v) {
			case null: return null;
			case JObject o: return o;
			case string s: return new JString (s);
			case IJavaObject j: return Deref (j.Handle);
			case int _: return Box ("java/lang/Integer", v);
			case long _: return Box ("java/lang/Long", v);
			case bool _: return Box ("java/lang/Boolean", v);
			case double _: return Box ("java/lang/Double", v);
			case IDictionary d:
				var map = (JMap) Find ("java/util/HashMap").New ();
				foreach (DictionaryEntry e in d)
					map.Items [ToJava (e.Key)] = ToJava (e.Value);
				return map;
			case IEnumerable e:
				var list = (JList) Find ("java/util/ArrayList").New ();
				foreach (var x in e)
					list.Items.Add (ToJava (x));
				return list;
			}
			throw new ArgumentException ("No Java value for " + v.GetType ());
		}

		public static JBox Box (string cls, object value)
		{
			var b = (JBox) Find (cls).New ();
			b.Value = value;
			return b;
		}

		public static object ToManaged (JObject o, Type t)
		{
			if (o == null)
				return t.IsValueType ? Activator.CreateInstance (t) : null;
			if (t == typeof (string))
				return o.ToString ();
			if (o is JBox b && (t.IsPrimitive || t == typeof (object)))
				return t == typeof (object) ? b.Value : Convert.ChangeType (b.Value, t);
			if (t == typeof (object) && o is JString s)
				return s.Value;
			if (t == typeof (object))
				t = typeof (Java.Lang.Object);
			return Java.Lang.Object.GetObject (NewRef (o), JniHandleOwnership.TransferLocalRef, t);
		}

		#region managed types
		// The Java class of objects that managed code makes: the bound Java class, or one made for the managed type.
		public static JClass ClassFor (Type t)
		{
			lock (sync)
				return managed.TryGetValue (t, out var known) ? known : MakeClassFor (t);
		}

		static JClass MakeClassFor (Type t)
		{
			var reg = t.GetCustomAttribute<RegisterAttribute> (false);
			// Unregistered types get their lowercased namespace as package here; Xamarin.Android
			// by default uses a crc64 hash package.
			string name = reg?.Name ?? (t.Namespace ?? "").ToLowerInvariant ().Replace ('.', '/').Replace ("android/locations", "android/location").Replace ("android/views", "android/view") + "/" + t.Name.Replace ('+', '$');
			JClass c = Find (name);
			if (c == null || (reg == null && c.ManagedType != null && c.ManagedType != t)) {
				if (c != null)
					name = t.FullName.Replace ('.', '/');
				c = Define (name, null);
				c.Super = ClassFor (t.BaseType);
				c.ManagedType = t;
				foreach (var i in t.GetInterfaces ()) {
					var ir = i.GetCustomAttribute<RegisterAttribute> (false);
					if (ir == null)
						continue;
					c.Interfaces.Add (Find (ir.Name) ?? Interface (ir.Name));
					foreach (var im in i.GetMethods ())
						AddConnector (c, i, im);
				}
				for (var bt = t; bt != null && bt != typeof (Java.Lang.Object); bt = bt.BaseType)
					foreach (var bm in bt.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (bm.IsVirtual && bm.GetBaseDefinition () is MethodInfo root && root.DeclaringType.GetCustomAttribute<RegisterAttribute> (false) != null
							&& bm.DeclaringType.GetCustomAttribute<RegisterAttribute> (false) == null)
							AddConnector (c, root.DeclaringType, root);
			}
			managed [t] = c;
			return c;
		}

		// A Java method of a managed type that Java-side code calls back through the binding's connector.
		static void AddConnector (JClass c, Type declaring, MethodInfo m)
		{
			var r = m.GetCustomAttribute<RegisterAttribute> (false);
			if (r == null || string.IsNullOrEmpty (r.Connector) || c.Methods.ContainsKey (r.Name + r.Signature))
				return;
			Delegate d = null;
			c.Method (r.Name, r.Signature, (self, args) => {
				if (d == null) {
					var parts = r.Connector.Split (new [] { ':' }, 2);
					var ht = parts.Length > 1 ? Type.GetType (parts [1].Trim (), true) : declaring;
					var hm = ht.GetMethod (parts [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new Java.Lang.AbstractMethodError (r.Connector);
					d = (Delegate) hm.Invoke (null, null);
				}
				var ps = ParseSig (r.Signature, out string ret);
				var local = new List<IntPtr> ();
				var call = new object [args.Length + 2];
				// Zero stands where a real VM passes the JNIEnv pointer.
				call [0] = IntPtr.Zero;
				local.Add ((IntPtr) (call [1] = NewRef (self)));
				for (int i = 0; i < args.Length; i++) {
					if (ps [i] [0] == 'L' || ps [i] [0] == '[')
						local.Add ((IntPtr) (call [i + 2] = NewRef (ToJava (args [i]))));
					else
						call [i + 2] = args [i];
				}
				try {
					object res = d.DynamicInvoke (call);
					if (ret [0] != 'L' && ret [0] != '[')
						return res;
					var o = Deref ((IntPtr) res);
					DeleteRef ((IntPtr) res);
					return o;
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					throw;
				} finally {
					foreach (var h in local)
						DeleteRef (h);
				}
			});
		}

		static readonly Dictionary<string, List<Type>> bound = new Dictionary<string, List<Type>> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();

		// The managed type to wrap a Java object in: the most derived bound type that fits the wanted type.
		public static Type TypeFor (JClass c, Type wanted)
		{
			lock (sync) {
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (!scanned.Add (a) || (a != typeof (JavaVm).Assembly && !a.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android")))
						continue;
					Type[] types;
					try { types = a.GetTypes (); } catch (ReflectionTypeLoadException e) { types = e.Types.Where (x => x != null).ToArray (); }
					foreach (var t in types)
						if (t.IsClass && t.GetCustomAttribute<RegisterAttribute> (false) is RegisterAttribute r) {
							if (!bound.TryGetValue (r.Name, out var l))
								bound [r.Name] = l = new List<Type> ();
							l.Add (t);
						}
				}
				for (var k = c; k != null; k = k.Super)
					if (bound.TryGetValue (k.Name, out var l))
						foreach (var t in l)
							if (wanted.IsAssignableFrom (t) && !t.IsAbstract && !t.ContainsGenericParameters)
								return t;
			}
			if (!wanted.IsAbstract && !wanted.IsInterface)
				return wanted;
			return wanted.Assembly.GetType (wanted.FullName + "Invoker") ?? throw new InvalidCastException ("No type to wrap " + c.Name + " as " + wanted);
		}
		#endregion
	}
}
