// Stand-in for Sunny.UI's FormEx.ShowDialogWithMask: shows a form as a modal dialog (the
// darkening mask over the owner is left out).
// For tests: when FormEx.Shown is set, it is called with each form once that form is on screen,
// to fill it in and close it (e.g. click its btnOK); a form it leaves open is closed as cancelled,
// and an exception it throws comes out of ShowDialogWithMask.
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public static class FormEx
    {
        public static Action<Form> Shown;

        public static DialogResult ShowDialogWithMask(this Form form)
        {
            Action<Form> hook = Shown;
            if (hook == null)
            {
                return form.ShowDialog();
            }
            Exception error = null;
            EventHandler onShown = null;
            onShown = (s, e) =>
            {
                form.Shown -= onShown;
                try
                {
                    hook(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (form.DialogResult == DialogResult.None)
                {
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            form.Shown += onShown;
            DialogResult result = form.ShowDialog();
            if (error != null)
            {
                throw new InvalidOperationException("FormEx.Shown failed: " + error.Message, error);
            }
            return result;
        }
    }
}
