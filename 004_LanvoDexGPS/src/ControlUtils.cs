using Android.Text;
using Android.Widget;

namespace LanvoDex
{
    public static class ControlUtils
    {
        public static void SetMaxLength(EditText pEditText, int pMaxLength)
        {
            pEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(pMaxLength) });
        }

        /// <summary>
        /// Shows the error on the field; with pFocus the field also takes the focus.
        /// </summary>
        public static void SetError(EditText pEditText, string pError, bool pFocus)
        {
            pEditText.Error = pError;

            if (pFocus)
            {
                pEditText.RequestFocus();
            }
        }
    }
}
