/*
 * Base class for the steps shown by ParentWizardForm. The previous step is fixed at construction,
 * while the next one is stored later through NextControl. PostDataControl, for example, builds its
 * successor in a GetNext override and stores it there, so moving back and forth reuses the same
 * step. Virtual flag properties default to allowing everything and are overridden per step. The
 * protected helpers report background-task and service results through the owner's status bar and
 * message boxes.
 */
using System;
using System.Windows.Forms;
using Branevik.FisProxyClient.FisService;
using Branevik.Gui;
using Branevik.Util;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// One step of the wizard. Steps form a chain: each knows the step before it and the step it
    /// built after it, and disposing a step disposes the steps after it. The flags tell
    /// ParentWizardForm which buttons and menus the step allows.
    /// </summary>
    public abstract class AbstractWizardElement : UserControl
    {
        /// <summary>
        /// The host form. The helpers write to its status bar and parent their message boxes to it.
        /// </summary>
        protected readonly ParentWizardForm owner;
        /// <summary>
        /// Registered with this control as its container so subclasses can mark invalid fields; it
        /// is disposed together with the step.
        /// </summary>
        protected ErrorProvider errorShower;
        private readonly ToolTip helpTip;
        private readonly AbstractWizardElement previous;
        private AbstractWizardElement nextControl;
        private Control secondaryControl;

        public string Title;
        public string Description;
        public Button AlternativeAcceptButton;

        public AbstractWizardElement(AbstractWizardElement previous, ParentWizardForm owner)
        {
            this.previous = previous;
            this.owner = owner;
            errorShower = new ErrorProvider();
            errorShower.ContainerControl = this;
            helpTip = new ToolTip();
            // Tooltips set through InitHelpHelper stay visible for 30000 ms (30 seconds) before
            // hiding.
            helpTip.AutoPopDelay = 30000;
            // Empty rather than null, so readers get empty text from a step that sets neither
            // value.
            Title = string.Empty;
            Description = string.Empty;
        }

        #region Chain

        public AbstractWizardElement PreviousControl
        {
            get { return previous; }
        }

        public AbstractWizardElement NextControl
        {
            get { return nextControl; }
            // Setting this replaces the link without disposing a step already stored there. Only
            // Dispose releases the next step.
            set { nextControl = value; }
        }

        public bool HasNext
        {
            get { return nextControl != null; }
        }

        /// <summary>
        /// The first step of the chain.
        /// </summary>
        public AbstractWizardElement HighestParent
        {
            // Walks back recursively through the previous links. A chain of n steps costs n calls,
            // and the first step, whose previous link is null, returns itself.
            get { return previous == null ? this : previous.HighestParent; }
        }

        /// <summary>
        /// Returns only what is stored. An override that builds the next step must also store it in
        /// NextControl, or Dispose will not reach that step.
        /// </summary>
        public virtual AbstractWizardElement GetNext()
        {
            return nextControl;
        }

        public virtual AbstractWizardElement GetPrevious()
        {
            return previous;
        }

        #endregion

        #region Flags

        /// <summary>
        /// A step overrides only the flags it changes, as PostDataControl does with
        /// FlattenParentUi.
        /// </summary>
        public virtual bool AllowsNext { get { return true; } }
        public virtual bool AllowsPrevious { get { return true; } }
        public virtual bool ShowOnlyOnce { get { return false; } }
        public virtual bool ShowPromptWhenExiting { get { return false; } }
        public virtual string ExitPrompt { get { return string.Empty; } }
        public virtual bool FlattenParentUi { get { return false; } }
        public virtual bool SupportsNewLookup { get { return true; } }
        public virtual bool SupportsChangeLogin { get { return true; } }
        public virtual bool SupportsChangePassword { get { return true; } }
        public virtual bool SupportsChangePasswordRecovery { get { return true; } }
        public virtual bool SupportsLookupsRemaining { get { return true; } }

        /// <summary>
        /// The control the wizard shows beside the step, filling its big panel.
        /// </summary>
        public Control SecondaryControl
        {
            get { return secondaryControl; }
            set
            {
                secondaryControl = value;
                // The control is docked to fill whatever panel it is added to. A null value is
                // stored as it is and leaves HasSecondaryControl false.
                if (value != null)
                    value.Dock = DockStyle.Fill;
            }
        }

        public bool HasSecondaryControl
        {
            get { return SecondaryControl != null; }
        }

        public bool HasAlternativeAcceptButton
        {
            get { return AlternativeAcceptButton != null; }
        }

        public virtual void InitFocus()
        {
        }

        #endregion

        #region Helpers

        /// <summary>
        /// False, with the status bar saying why, when the operation was cancelled or failed; a
        /// failure's error is shown.
        /// </summary>
        protected bool CheckThreadedRetrieverHelper(IThreadedRetriever retriever, string cancelText, string errorText)
        {
            // Cancellation is checked first. A cancelled retriever that also holds an error only
            // sets the cancel text and shows no error dialog.
            if (retriever.IsCanceled())
            {
                owner.StatusBarText = cancelText;
                return false;
            }
            if (retriever.HasError())
            {
                owner.StatusBarText = errorText;
                Helper.HandleException(owner, retriever.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the service's refusal of a sign-in; on success puts the lookups remaining and the
        /// expiry date on the status bar.
        /// </summary>
        protected bool CheckLoginResultHelper(LoginResult result)
        {
            // Only a successful result updates the owner's lookup count and expiry date. A refused
            // login leaves the earlier values in place.
            if (!result.Successful)
            {
                owner.StatusBarText = "Login failed.";
                DisplayServerError(result.Message);
                return false;
            }
            owner.LookupsRemainingCount = result.LookupsRemaining;
            owner.ExpirationDate = result.ExpirationDate;
            return true;
        }

        protected bool CheckGeneralResultHelper(GeneralResult result)
        {
            if (!result.Successful)
            {
                owner.StatusBarText = "The request was refused.";
                DisplayServerError(result.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the message in an information box, not an error box. The status bar is updated
        /// before the modal box blocks.
        /// </summary>
        protected void InfoErrorHelper(string message, string statusText)
        {
            owner.StatusBarText = statusText;
            IOUtility.ShowInfoDialog(owner, message);
        }

        protected void InitHelpHelper(Control control, string text)
        {
            helpTip.SetToolTip(control, text);
        }

        /// <summary>
        /// The service's own message goes on its own line under a fixed heading, in an error box
        /// owned by the host form.
        /// </summary>
        protected void DisplayServerError(string message)
        {
            IOUtility.ShowErrorDialog(owner, "The service reported an error:" + Environment.NewLine + message);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only when disposing: the next step is disposed first, and it disposes the steps
            // after it in turn, so disposing the first step releases the whole chain. The previous
            // link is left alone, so disposing a middle step keeps the steps before it.
            if (disposing)
            {
                if (nextControl != null)
                    nextControl.Dispose();
                nextControl = null;
                helpTip.Dispose();
                errorShower.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
