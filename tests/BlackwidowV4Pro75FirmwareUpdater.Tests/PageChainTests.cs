/*
 * Drives appContextDevice and its pages. Construction sets the culture and shows the guide page.
 * Next and Back move between pages, and the mode choice is kept in Common. On each page, the close
 * box and the success page's button set NextPage to Close and dispose the page, and dragging the
 * page moves it. The Dispose helper detaches the context before the pages are disposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelriZa;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class PageChainTests : UiTest
    {
        /// <summary>
        /// Unhooks the context from its pages, so that closing them does not end the test host.
        /// </summary>
        private static void Dispose(appContextDevice context)
        {
            // A delegate with the same target and method compares equal to the one the context
            // attached, so the -= below removes it.
            EventHandler closed = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), context,
                typeof(appContextDevice).GetMethod("OnFormClosed", BindingFlags.Instance | BindingFlags.NonPublic));
            // The list is copied so that currForm can be added without touching the context's own
            // list. currForm may be a page made after that list was built.
            List<Form> pages = new List<Form>(Get<List<Form>>(context, "deviceForms"));
            pages.Add(Get<Form>(context, "currForm"));
            foreach (Form page in pages)
            {
                page.Closed -= closed;
                page.Dispose();
            }
        }

        [Fact]
        public void StartSetsTheCultureAndShowsTheGuidePage()
        {
            OnUi(() =>
            {
                // fr-FR is set first, so the assert proves the constructor replaced it. englishver
                // is cleared right after construction so the other tests see the default.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                Common.englishver = true;
                appContextDevice context = new appContextDevice(new string[0]);
                Common.englishver = false;
                try
                {
                    Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
                    // All four pages are created up front, in this order, and the first one is
                    // shown.
                    Assert.Equal(new[] { typeof(Form_Guide), typeof(Form_ModeSel), typeof(Form_Main), typeof(Form_Success) },
                        Get<List<Form>>(context, "deviceForms").ConvertAll(f => f.GetType()));
                    Form page = Get<Form>(context, "currForm");
                    Assert.IsType<Form_Guide>(page);
                    Assert.True(page.Visible);
                    Pump(() => Common.NextPage == PageIndex.Close);
                }
                finally
                {
                    Dispose(context);
                }
            });
        }

        [Fact]
        public void NextAndBackWalkThePagesAndTheChoiceIsKept()
        {
            OnUi(() =>
            {
                appContextDevice context = new appContextDevice(new string[0]);
                Func<Form> page = () => Get<Form>(context, "currForm");
                try
                {
                    // Next on the guide page leads to the mode page, with wired selected by
                    // default.
                    Get<Button>(page(), "buttonNext").PerformClick();
                    Assert.IsType<Form_ModeSel>(page());
                    Assert.True(Get<RadioButton>(page(), "radioButtonWired").Checked);

                    // Selecting wireless sets one flag and clears the other when Next is clicked.
                    Get<RadioButton>(page(), "radioButtonWireless").Checked = true;
                    Get<Button>(page(), "buttonNext").PerformClick();
                    Assert.IsType<Form_Main>(page());
                    Assert.True(Common.isWirelessKBSel);
                    Assert.False(Common.isWiredKBSel);

                    // Back from the updater: the mode page was disposed, so a new one is made.
                    Pump(() => page().Visible);
                    Get<Button>(page(), "buttonCancel").PerformClick();
                    Assert.IsType<Form_ModeSel>(page());
                    Assert.False(page().IsDisposed);
                    // The choice can be changed on the new mode page, and the flags follow it.
                    Get<RadioButton>(page(), "radioButtonWired").Checked = true;
                    Get<Button>(page(), "buttonNext").PerformClick();
                    Assert.True(Common.isWiredKBSel);
                    Assert.False(Common.isWirelessKBSel);
                }
                finally
                {
                    Dispose(context);
                }
            });
        }

        [Fact]
        public void CloseBoxAndSuccessPageEndTheProgramAndPagesDrag()
        {
            OnUi(() =>
            {
                // Form_Main comes from ShowMain, while the other pages are constructed directly.
                foreach (Form page in new Form[] { new Form_Guide(), new Form_ModeSel(), ShowMain(), new Form_Success() })
                {
                    page.Show();
                    Pump(() => Common.NextPage == PageIndex.Close);
                    // Reset so that the assert after the close-box click proves that the click set
                    // Close.
                    Common.NextPage = PageIndex.FormGuide;
                    // A press at (10, 10) followed by a move to (25, 40) must shift the page by
                    // (15, 30).
                    Call(page, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                    int left = page.Left, top = page.Top;
                    Call(page, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 40, 0));
                    Assert.Equal(left + 15, page.Left);
                    Assert.Equal(top + 30, page.Top);

                    // PictureBox has no PerformClick, so its protected OnClick is called by
                    // reflection.
                    Call(Get<PictureBox>(page, "pictureBox_Close"), "OnClick", EventArgs.Empty);
                    Assert.Equal(PageIndex.Close, Common.NextPage);
                    Assert.True(page.IsDisposed);
                }

                // The success page's own button must end the program the same way the close box
                // does.
                Form_Success success = new Form_Success();
                success.Show();
                Common.NextPage = PageIndex.FormGuide;
                Get<Button>(success, "buttonClose").PerformClick();
                Assert.Equal(PageIndex.Close, Common.NextPage);
                Assert.True(success.IsDisposed);
            });
        }
    }
}
