/*
 * Runs the password reset page for one user name. The user answers the secret question, which is
 * shown read-only, and a FisProxyClient.PasswordReseter call runs through a
 * BusyControlThreadedRetriever with a busy indicator. When CheckGeneralResultHelper accepts the
 * result, the stored password is blanked and a new LoginControl is returned as the next page.
 * Going back also returns a new LoginControl. Missing input, cancellation and rejected results all
 * make GetNext return null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LibGui = Branevik.Gui ;
using LibUtil = Branevik.Util ;
using FisProxyClient = Branevik.FisProxyClient ;

namespace Branevik.TelneLor.Gui
{
	public class ResetPasswordControl : AbstractWizardElement
	{
		/// <summary>
		/// The account being reset, fixed at construction; it goes both into the client config and
		/// to the reseter.
		/// </summary>
		private readonly string userName ;

		private System.ComponentModel.IContainer components = null ;
		private TextBox secretAnswerTextBox;
		private TextBox secretQuestionTextBox;
		
		public override bool SupportsNewLookup
		{
			get
			{
				return false ;
			}
		}

		public override bool SupportsChangeLogin
		{
			get
			{
				return true ;
			}
		}
		
		public override bool SupportsLookupsRemaining
		{
			get
			{
				return false ;
			}
		}
		
		public override bool SupportsChangePassword
		{
			get
			{
				return false ;
			}
		}
		
		public override bool SupportsChangePasswordRecovery
		{
			get
			{
				return false ;
			}
		}
		
		public override bool ShowOnlyOnce
		{
			get
			{
				return true ;
			}
		}

		public override void InitFocus()
		{
			owner.ActiveControl = secretAnswerTextBox ;
		}
		
		/// <summary>
		/// Builds a new LoginControl rather than going back to an earlier page, because this page
		/// is created with no previous element.
		/// </summary>
		public override AbstractWizardElement GetPrevious()
		{
			try
			{
				owner.StatusBarText = "Ready." ;
				return new LoginControl(null, owner);

			}
			catch (Exception)
			{
				owner.StatusBarText = "Error creating login panel." ;
				throw ;
			}
		}

		/// <summary>
		/// Only checks for an empty answer. GetNext trims the answer first, so an answer made only
		/// of spaces counts as empty.
		/// </summary>
		private bool CheckInput(string secretAnswer) 
		{
			errorShower.Clear();
 
			if (secretAnswer.Length == 0) 
			{
				errorShower.SetIconPadding(secretAnswerTextBox, 5);
				errorShower.SetError(secretAnswerTextBox, "Please enter the answer to the secret question.");
				return false ;
			}

			return true ;
		}

		public override AbstractWizardElement GetNext()
		{
			try
			{
				string secretAnswer = secretAnswerTextBox.Text.Trim() ;

				bool isInputGood = CheckInput(secretAnswer) ;

				if (false == isInputGood)
				{
					return null ;
				}

				owner.StatusBarText = "Resetting password.  Please wait." ;
				TelneLorConfig tfc = owner.TelneLorSettings ;
				// No password is known at this point, so the config carries an empty one; the user
				// name and the answer go to the reseter.
				FisProxyClient.FisProxyClientConfig c = new FisProxyClient.FisProxyClientConfig(userName, string.Empty, tfc.ServiceUrl) ;
				FisProxyClient.PasswordReseter pr = new FisProxyClient.PasswordReseter(c, userName, secretAnswer) ;

				using (LibGui.BusyControl bc = new LibGui.BusyControl( owner.ProgressControl, owner.ProgressDescriptionControl ))
				{
					BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult> btr = GetThreadedResetPassword(bc, pr) ;
					btr.Exec();

					if (CheckThreadedRetrieverHelper(btr, "Password reset cancelled.", "Error resetting password."))
					{
						FisProxyClient.FisService.GeneralResult gr = btr.Result ;
						// Blanking tfc.Password means the new LoginControl's constructor finds an
						// empty stored password, leaves the password box empty and does not set
						// its hashed flag.
						if (CheckGeneralResultHelper(gr))
						{
							// blank out the old password
							tfc.Password = string.Empty ;
							owner.StatusBarText = "Password reset succeeded.  Ready." ;
							return new LoginControl(null, owner);
						}
					}
				}
			}
			catch (Exception)
			{
				owner.StatusBarText = "Error resetting password." ;
				throw ;
			}
			return null ;
		}


		/// <summary>
		/// Wraps PasswordReseter.ResetPassword in an argument-less delegate for the owner's
		/// threaded retriever, in the same way as the login call.
		/// </summary>
		private BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult> GetThreadedResetPassword(
			LibGui.BusyControl busyIndicator, FisProxyClient.PasswordReseter input )
		{
			LibGui.ArglessGenericMethod<FisProxyClient.FisService.GeneralResult> m = 
				new LibGui.ArglessGenericMethod<FisProxyClient.FisService.GeneralResult>( input.ResetPassword ) ;
			return new BusyControlThreadedRetriever<FisProxyClient.FisService.GeneralResult>(owner, busyIndicator, m) ;
		}

		private void InitHelp()
		{
			string msg = 
				"In order to verify your identity, type the answer" + Environment.NewLine +
				"to the secret question here.  Please note that" + Environment.NewLine +
				"the answer is case sensitive." ;
			InitHelpHelper(secretAnswerTextBox, msg);
		}
		
		/// <summary>
		/// Puts the given question in the read-only box and keeps the user name for GetNext; the
		/// base gets no previous element.
		/// </summary>
		public ResetPasswordControl(ParentWizardForm owner, string userName, string secretQuestion) : base(null, owner) 
		{
			InitializeComponent() ;
			this.userName = userName ;
			secretQuestionTextBox.Text = secretQuestion ;
			this.Title = "Reset Password";
			this.Description = "To reset your password, type the answer to the secret question in the field provided and then click Submit.  A new password will be sent to the email address associated with your account." ;
			InitHelp() ;
		}
		
		private ResetPasswordControl() : base( null, null )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.secretAnswerTextBox = new System.Windows.Forms.TextBox();
			this.secretQuestionTextBox = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label secretQuestionLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label secretAnswerLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
			this.SuspendLayout();
			// 
			// secretQuestionLabel
			// 
			secretQuestionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			secretQuestionLabel.Location = new System.Drawing.Point(17, 10);
			secretQuestionLabel.Name = "secretQuestionLabel";
			secretQuestionLabel.Size = new System.Drawing.Size(279, 16);
			secretQuestionLabel.TabIndex = 17;
			secretQuestionLabel.Text = "Secret Question";
			secretQuestionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// secretAnswerLabel
			// 
			secretAnswerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			secretAnswerLabel.Location = new System.Drawing.Point(17, 82);
			secretAnswerLabel.Name = "secretAnswerLabel";
			secretAnswerLabel.Size = new System.Drawing.Size(279, 16);
			secretAnswerLabel.TabIndex = 20;
			secretAnswerLabel.Text = "Secret Answer";
			secretAnswerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// secretAnswerTextBox
			// 
			this.secretAnswerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.secretAnswerTextBox.Location = new System.Drawing.Point(17, 101);
			this.secretAnswerTextBox.MaxLength = 256;
			this.secretAnswerTextBox.Name = "secretAnswerTextBox";
			this.secretAnswerTextBox.Size = new System.Drawing.Size(260, 20);
			this.secretAnswerTextBox.TabIndex = 1;
			// 
			// secretQuestionTextBox
			// 
			this.secretQuestionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.secretQuestionTextBox.Location = new System.Drawing.Point(17, 29);
			this.secretQuestionTextBox.MaxLength = 256;
			this.secretQuestionTextBox.Multiline = true;
			this.secretQuestionTextBox.Name = "secretQuestionTextBox";
			this.secretQuestionTextBox.ReadOnly = true;
			this.secretQuestionTextBox.Size = new System.Drawing.Size(279, 50);
			this.secretQuestionTextBox.TabIndex = 0;
			this.secretQuestionTextBox.TabStop = false;
			// 
			// ResetPasswordControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.secretQuestionTextBox);
			this.Controls.Add(secretAnswerLabel);
			this.Controls.Add(this.secretAnswerTextBox);
			this.Controls.Add(secretQuestionLabel);
			this.Name = "ResetPasswordControl";
			this.Size = new System.Drawing.Size(311, 133);
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
