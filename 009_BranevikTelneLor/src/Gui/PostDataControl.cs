/*
 * Two wizard steps that come after a lookup. PostDataControl creates two buttons and hands them,
 * along with the lookup result, to a SecondaryPostDataControl that fills the host's big panel.
 * Clicks on those buttons call Post here, which delegates the posting to that control and reports
 * progress on the status bar. GetNext builds a PreviewDataControl from the same result on its
 * first call and reuses it afterwards. The preview step ends the chain.
 */
using System;
using System.Windows.Forms;
using Branevik.FisProxyClient.FisService;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// The step that shows a lookup's subject and comparable data (SecondaryPostDataControl) and
    /// posts the ticked rows into the open report. Next goes on to the preview of the comparables'
    /// prior sales and the subject's transfer history.
    /// </summary>
    public class PostDataControl : AbstractWizardElement
    {
        private readonly SecondaryPostDataControl postData;
        private readonly GetFisDataResult data;
        private readonly DateTime dateOfValue;

        public PostDataControl(AbstractWizardElement previous, ParentWizardForm owner, GetFisDataResult data,
            DateTime dateOfValue, int compOptionsCount)
            : base(previous, owner)
        {
            this.data = data;
            this.dateOfValue = dateOfValue;
            // These buttons are added to this step and also passed to the secondary control.
            Button postSubjectButton = new Button();
            postSubjectButton.Text = "Post &Subject Data";
            postSubjectButton.SetBounds(8, 16, 140, 32);
            postSubjectButton.Click += delegate { Post(true); };
            Button postCompButton = new Button();
            postCompButton.Text = "Post &Comp Data";
            postCompButton.SetBounds(8, 56, 140, 32);
            postCompButton.Click += delegate { Post(false); };
            Controls.Add(postSubjectButton);
            Controls.Add(postCompButton);

            Title = "Post Data";
            Description = "Tick the subject rows and choose the comparables to post, then click Post Subject Data or Post Comp Data.  Click Next to preview prior sales and transfers.";
            // compOptionsCount goes only to the secondary control. dateOfValue is also kept here
            // for building the preview step.
            postData = new SecondaryPostDataControl(owner, data, postSubjectButton, postCompButton, dateOfValue, compOptionsCount);
            SecondaryControl = postData;
        }

        private void Post(bool subject)
        {
            // Any exception from posting is caught and passed to Helper.HandleException. A failed
            // post leaves the step open with an error status instead of escaping the click
            // handler.
            try
            {
                owner.StatusBarText = "Posting data.  Please wait.";
                if (subject)
                    postData.PostSubjectData();
                else
                    postData.PostCompData();
                owner.StatusBarText = "Ready.";
            }
            catch (Exception ex)
            {
                owner.StatusBarText = "Error posting data.";
                Helper.HandleException(owner, ex);
            }
        }

        public override bool FlattenParentUi
        {
            get { return true; }
        }

        public override AbstractWizardElement GetNext()
        {
            // The preview is built once and stored, so the base Dispose releases it together with
            // this step. Building it reads the lookup's ReportResult, which must not be null at
            // this point, along with this step's Font and the host's big panel width.
            if (NextControl == null)
                NextControl = new PreviewDataControl(this, owner, new SecondaryPreviewDataControl(data.ReportResult.ComparableSales,
                    data.ReportResult.TransferHistory, Font, dateOfValue, owner.BigPanelWidth));
            return NextControl;
        }
    }

    /// <summary>
    /// The last step: the comparables with their prior sales and the subject's transfer history.
    /// </summary>
    public class PreviewDataControl : AbstractWizardElement
    {
        public PreviewDataControl(AbstractWizardElement previous, ParentWizardForm owner, SecondaryPreviewDataControl preview)
            : base(previous, owner)
        {
            Title = "Preview Data";
            Description = "Prior sales of the comparables and the transfer history of the subject.";
            SecondaryControl = preview;
        }

        /// <summary>
        /// This step has no successor, and GetNext keeps the base behaviour of returning the unset
        /// NextControl, which is null.
        /// </summary>
        public override bool AllowsNext
        {
            get { return false; }
        }

        public override bool FlattenParentUi
        {
            get { return true; }
        }
    }
}
