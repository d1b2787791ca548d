using System.Windows.Forms;
using Xunit;

// The forms share static state (Form1.richTextBox1) and one message loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Drives a shown form through its own controls, as a user does.
    static class FormDriver
    {
        public static void Type(Form form, string name, object text)
        {
            form.Controls[name].Text = text.ToString();
        }

        public static void Click(Form form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
        }
    }
}
