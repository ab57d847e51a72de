// Stand-in for the collection and stream marshalers of Android.Runtime (Mono.Android): managed views of Java-side lists, maps and streams.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JavaSide;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaCollection<T> : Java.Lang.Object, ICollection<T>
	{
		public JavaCollection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public JavaCollection (IEnumerable<T> items) : base (JavaVm.NewRef (JavaVm.ToJava (items.ToList ())), JniHandleOwnership.TransferLocalRef) { }

		// Reads and writes go to the Java list itself.
		internal List<JObject> Items { get { return ((JList) JavaVm.Deref (Handle)).Items; } }
		internal static T Get (JObject o) { return (T) JavaVm.ToManaged (o, typeof (T)); }

		public int Count { get { return Items.Count; } }
		public bool IsReadOnly { get { return false; } }
		public void Add (T item) { Items.Add (JavaVm.ToJava (item)); }
		public void Clear () { Items.Clear (); }
		public bool Contains (T item) { return Items.Contains (JavaVm.ToJava (item)); }
		public bool Remove (T item) { return Items.Remove (JavaVm.ToJava (item)); }
		public void CopyTo (T[] array, int arrayIndex) { foreach (var x in this) array [arrayIndex++] = x; }
		public IEnumerator<T> GetEnumerator () { return Items.ToList ().Select (Get).GetEnumerator (); }
		IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }

		public static IntPtr ToLocalJniHandle (ICollection<T> items)
		{
			return items == null ? IntPtr.Zero : JavaVm.NewRef (JavaVm.ToJava (items));
		}
	}

	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList<T> : JavaCollection<T>, IList<T>
	{
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public JavaList (IEnumerable<T> items) : base (items) { }

		public T this [int index] {
			get { return Get (Items [index]); }
			set { Items [index] = JavaVm.ToJava (value); }
		}
		public int IndexOf (T item) { return Items.IndexOf (JavaVm.ToJava (item)); }
		public void Insert (int index, T item) { Items.Insert (index, JavaVm.ToJava (item)); }
		public void RemoveAt (int index) { Items.RemoveAt (index); }

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			return items == null ? IntPtr.Zero : JavaVm.NewRef (JavaVm.ToJava (items));
		}

		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			return handle == IntPtr.Zero ? null : new JavaList<T> (handle, transfer);
		}
	}

	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaCollection : Java.Lang.Object, ICollection
	{
		public JavaCollection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		List<JObject> Items { get { return ((JList) JavaVm.Deref (Handle)).Items; } }
		public int Count { get { return Items.Count; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
		public void CopyTo (Array array, int index) { foreach (var x in this) array.SetValue (x, index++); }
		public IEnumerator GetEnumerator () { return Items.ToList ().Select (o => JavaVm.ToManaged (o, typeof (object))).GetEnumerator (); }

		public static IntPtr ToLocalJniHandle (ICollection items)
		{
			return items == null ? IntPtr.Zero : JavaVm.NewRef (JavaVm.ToJava (items));
		}

		public static ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			return handle == IntPtr.Zero ? null : new JavaCollection (handle, transfer);
		}
	}

	/// <summary>
	/// This stub has no dictionary members, unlike Mono.Android's JavaDictionary, which implements
	/// IDictionary.
	/// </summary>
	[Register ("java/util/HashMap", DoNotGenerateAcw = true)]
	public class JavaDictionary : Java.Lang.Object
	{
		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static IntPtr ToLocalJniHandle (IDictionary dictionary)
		{
			return dictionary == null ? IntPtr.Zero : JavaVm.NewRef (JavaVm.ToJava (dictionary));
		}
	}

	// A java.io.InputStream read as a managed Stream.
	public class InputStreamInvoker : Stream
	{
		readonly Stream input;

		InputStreamInvoker (Stream input) { this.input = input; }

		public static Stream FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var s = new InputStreamInvoker (((JStream) JavaVm.Deref (handle)).Input);
			JNIEnv.Release (handle, transfer);
			return s;
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException (); } }
		public override long Position { get { throw new NotSupportedException (); } set { throw new NotSupportedException (); } }
		public override void Flush () { }
		public override int Read (byte[] buffer, int offset, int count) { return input.Read (buffer, offset, count); }
		public override long Seek (long offset, SeekOrigin origin) { throw new NotSupportedException (); }
		public override void SetLength (long value) { throw new NotSupportedException (); }
		public override void Write (byte[] buffer, int offset, int count) { throw new NotSupportedException (); }
		protected override void Dispose (bool disposing) { if (disposing) input.Dispose (); base.Dispose (disposing); }
	}
}
