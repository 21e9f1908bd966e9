/*
 * Tests FrmMessage by showing it without blocking and reading its private controls through Field.
 * Reflection is used to call the private layout steps directly. The tests cover the buttons for a
 * retryable failure and for success, what a click leaves in PluginCommon.isRetryChosen, and the
 * limits on the message box size.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Automation.PluginInstallation;
using Xunit;

namespace PluginLauncher.Tests
{
    public class FrmMessageTests : Sandbox
    {
        [Fact]
        public void RetryableFailureAsksAndYesRecordsTheRetry()
        {
            using (FrmMessage message = new FrmMessage(InstallTech.Flex, ErrorCode.Error_Patch))
            {
                message.Show();
                // The button named btnNo is the one that must carry the Yes text and record the
                // retry. btnOk carries No.
                AACommandButton yes = Field<AACommandButton>(message, "btnNo"), no = Field<AACommandButton>(message, "btnOk");
                Assert.True(yes.Visible);
                Assert.Equal("&Yes", yes.ButtonText);
                Assert.Equal("&No", no.ButtonText);
                Assert.True(Field<PictureBox>(message, "picStopSign").Visible);

                yes.PerformClick();

                // isRetryChosen is static, so the click's choice is read straight from
                // PluginCommon.
                Assert.True(PluginCommon.isRetryChosen);
                Assert.False(message.Visible);
            }
        }

        [Fact]
        public void SuccessHasOneOkButtonAndRecordsNothing()
        {
            using (FrmMessage message = new FrmMessage(InstallTech.Silverlight, ErrorCode.Error_None))
            {
                message.Show();
                Assert.False(Field<AACommandButton>(message, "btnNo").Visible);
                Assert.Equal("&Ok", Field<AACommandButton>(message, "btnOk").ButtonText);
                // On success the warning picture is shown and the stop sign is hidden.
                Assert.True(Field<PictureBox>(message, "picWarning").Visible);
                Assert.False(Field<PictureBox>(message, "picStopSign").Visible);

                Field<AACommandButton>(message, "btnOk").PerformClick();

                Assert.False(PluginCommon.isRetryChosen);
                Assert.False(message.Visible);
            }
        }

        [Fact]
        public void LongMessageIsCappedInWidthAndHeight()
        {
            using (FrmMessage message = new FrmMessage(InstallTech.Chrome, ErrorCode.Error_Unknown))
            {
                RichTextBox box = Field<RichTextBox>(message, "txtMessageText");
                string text = string.Join("\n", Enumerable.Repeat(new string('W', 200), 30));
                // Sets the private messageText and the box text directly. The long text is 30
                // lines of 200 W characters and replaces the constructor's own message.
                typeof(FrmMessage).GetField("messageText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(message, text);
                box.WordWrap = false;
                box.Text = text;

                // AdjustWidth must run before SetMessageText, in this order.
                foreach (string step in new[] { "AdjustWidth", "SetMessageText" })
                    typeof(FrmMessage).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(message, null);

                // The width stops at 930 and wrapping is turned back on. The height is ten line
                // heights plus 2; for example, a line height of 15 gives 152.
                Assert.Equal(930, box.Width);
                Assert.True(box.WordWrap);
                Assert.Equal(TextRenderer.MeasureText("A", box.Font).Height * 10 + 2, box.Height);
            }
        }
    }
}
