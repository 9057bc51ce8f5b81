/*
 * Tests dialog bookkeeping: the static DialogStartEvent on PopupService, a view model's close
 * event, key rules in the dialog box option collection, and the static PreviewScaling event.
 * Handlers on static events are removed in finally blocks, so other tests do not receive them.
 */
using System;
using Rendazo.ApplicationModel.Controls;
using Rendazo.ApplicationModel.Services;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class DialogBookkeepingTests
    {
        [Fact]
        public void InformOthersRaisesDialogStartEventWithStatusTitleAndResult()
        {
            DialogEventArgs received = null;
            EventHandler<DialogEventArgs> handler = (s, e) => received = e;
            Services.PopupService.DialogStartEvent += handler;
            try
            {
                // Status, title and result reach the handler unchanged, even for DialogEnde, which
                // is raised through the event named for the start.
                Services.PopupService.InformOthers(this, DialogStatus.DialogEnde, "Speichern", true);
            }
            finally
            {
                Services.PopupService.DialogStartEvent -= handler;
            }

            Assert.Equal(DialogStatus.DialogEnde, received.Status);
            Assert.Equal("Speichern", received.Title);
            Assert.True(received.Result);
        }

        [Fact]
        public void ClosePopupServiceRaisesTheCloseEventWithTheResult()
        {
            var viewModel = new PopupServiceViewModelBase();
            CloseEventArgs received = null;
            viewModel.ClosePopupServiceEvent += (s, e) => received = e;

            // The boolean passed to ClosePopupService arrives as the event's DialogResult.
            viewModel.ClosePopupService(true);

            Assert.True(received.DialogResult);
        }

        [Fact]
        public void DialogBoxOptionsRefuseADuplicateKeyButNotRepeatedNullKeys()
        {
            var options = new DialogBoxOptionCollection();
            // Key 1 is taken. The two null keys are both accepted, so only non-null keys must be
            // unique.
            options.Add(1, "Ja", null);
            options.Add(null, "Info", null);
            options.Add(null, "Hilfe", null);

            // A repeated key 1 throws even with true as the fourth argument, and the failed Add
            // leaves the count at three.
            Assert.Throws<InvalidOperationException>(() => options.Add(1, "Nochmal ja", null, true));
            Assert.Equal(3, options.Count);
        }

        [Fact]
        public void AScalingHandlersFactorReachesTheCaller()
        {
            // The handler writes into the arguments object. The caller sees 1.25 because the same
            // object is passed through the event.
            EventHandler<ScalingEventArgs> handler = (s, e) => e.ScaleFactor = 1.25;
            var args = new ScalingEventArgs();
            ScalingManager.PreviewScaling += handler;
            try
            {
                ScalingManager.InvokePreviewScalingEvent(this, args);
            }
            finally
            {
                ScalingManager.PreviewScaling -= handler;
            }

            Assert.Equal(1.25, args.ScaleFactor);
        }
    }
}
