// Stand-in for Android.Text (Mono.Android): input types, text watchers, Html and link movement.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
	[Flags]
	public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPassword = 128 }

	public interface IEditable : Java.Lang.ICharSequence
	{
	}

	class Editable : Java.Lang.Object, IEditable
	{
		readonly string text;
		public Editable (string text) { this.text = text; }
		public override string ToString () { return text; }
	}

	public interface IInputFilter : Android.Runtime.IJavaObject
	{
	}

	/// <summary>Keeps a field's text to at most Max characters.</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter (int max) { Max = max; }
		public int Max { get; }
	}

	public interface ISpanned : Java.Lang.ICharSequence
	{
	}

	public interface ITextWatcher : Android.Runtime.IJavaObject
	{
		void AfterTextChanged (IEditable s);
		void BeforeTextChanged (Java.Lang.ICharSequence s, int start, int count, int after);
		void OnTextChanged (Java.Lang.ICharSequence s, int start, int before, int count);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (string text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
		public System.Collections.Generic.IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public static class Html
	{
		class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string text;
			public Spanned (string text) { this.text = text; }
			public override string ToString () { return text; }
		}

		/// <summary>The text of the HTML, tags dropped and line breaks kept.</summary>
		public static ISpanned FromHtml (string source)
		{
			// Only <br> becomes a line break and other whitespace is kept; Android also breaks at
			// paragraphs and collapses whitespace.
			return new Spanned (WebUtility.HtmlDecode (Regex.Replace (Regex.Replace (source ?? "", "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod : Android.Runtime.IJavaObject
	{
	}

	public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
		public static IMovementMethod Instance { get; } = new LinkMovementMethod ();
	}
}
