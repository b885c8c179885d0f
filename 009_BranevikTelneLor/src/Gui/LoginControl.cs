/*
 * Runs the login page of the wizard. It checks the user name and password, hashes a newly typed
 * password with SHA-1, and logs in through a FisProxyClient.Loginer run by a
 * BusyControlThreadedRetriever while a busy indicator shows. On success it saves the settings and
 * returns a new AddressControl as the next page. The forgot-password button makes the same login
 * call with an empty password only to fetch the secret question. The passwordIsAlreadyHashed flag
 * links the constructor, which may load a stored hash into the box, to GetNext, which must not
 * hash it twice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LibGui=Branevik.Gui;
using LibUtil=Branevik.Util;
using FisProxyClient=Branevik.FisProxyClient;

namespace Branevik.TelneLor.Gui
{
	public class LoginControl : AbstractWizardElement
	{
		/// <summary>
		/// True while the password box holds the stored hash from settings rather than typed text.
		/// </summary>
		private bool passwordIsAlreadyHashed ;
		private TextBox usernameTextBox;
		private TextBox passwordTextBox;
		private CheckBox rememberPasswdCheckBox;
		private Button resetPasswordButton;

		private System.ComponentModel.IContainer components=null ;
		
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
				return false ;
			}
		}
		
		public override bool SupportsLookupsRemaining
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
			this.resetPasswordButton = new System.Windows.Forms.Button();
			this.usernameTextBox = new System.Windows.Forms.TextBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.rememberPasswdCheckBox = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Label usernameLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label passwordLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
			this.SuspendLayout();
			// 
			// usernameLabel
			// 
			usernameLabel.Location = new System.Drawing.Point(8, 16);
			usernameLabel.Name = "usernameLabel";
			usernameLabel.Size = new System.Drawing.Size(56, 16);
			usernameLabel.TabIndex = 2;
			usernameLabel.Text = "Username";
			usernameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// passwordLabel
			// 
			passwordLabel.Location = new System.Drawing.Point(8, 48);
			passwordLabel.Name = "passwordLabel";
			passwordLabel.Size = new System.Drawing.Size(56, 16);
			passwordLabel.TabIndex = 3;
			passwordLabel.Text = "Password";
			passwordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// resetPasswordButton
			// 
			this.resetPasswordButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.resetPasswordButton.Location = new System.Drawing.Point(189, 75);
			this.resetPasswordButton.Name = "resetPasswordButton";
			this.resetPasswordButton.Size = new System.Drawing.Size(113, 41);
			this.resetPasswordButton.TabIndex = 4;
			this.resetPasswordButton.Text = "Fo&rgot your password?";
			this.resetPasswordButton.UseVisualStyleBackColor = true;
			this.resetPasswordButton.Click += new System.EventHandler(this.resetPasswordButton_Click);
			// 
			// usernameTextBox
			// 
			this.usernameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.usernameTextBox.Location = new System.Drawing.Point(72, 16);
			this.usernameTextBox.MaxLength = 20;
			this.usernameTextBox.Name = "usernameTextBox";
			this.usernameTextBox.Size = new System.Drawing.Size(207, 20);
			this.usernameTextBox.TabIndex = 0;
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.passwordTextBox.Location = new System.Drawing.Point(72, 48);
			this.passwordTextBox.MaxLength = 50;
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(207, 20);
			this.passwordTextBox.TabIndex = 1;
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			// 
			// rememberPasswdCheckBox
			// 
			this.rememberPasswdCheckBox.Location = new System.Drawing.Point(72, 84);
			this.rememberPasswdCheckBox.Name = "rememberPasswdCheckBox";
			this.rememberPasswdCheckBox.Size = new System.Drawing.Size(111, 24);
			this.rememberPasswdCheckBox.TabIndex = 2;
			this.rememberPasswdCheckBox.Text = "Save &password";
			this.rememberPasswdCheckBox.CheckedChanged += new System.EventHandler(this.rememberPasswdCheckBox_CheckedChanged);
			// 
			// LoginControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.resetPasswordButton);
			this.Controls.Add(this.rememberPasswdCheckBox);
			this.Controls.Add(passwordLabel);
			this.Controls.Add(usernameLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.usernameTextBox);
			this.Name = "LoginControl";
			this.Size = new System.Drawing.Size(310, 120);
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		public override bool AllowsPrevious
		{
			get
			{
				return false ;
			}
		}
		
		/// <summary>
		/// Fetches the secret question for the typed user name by logging in with an empty
		/// password. A non-empty SecretQuestion opens the reset panel; an empty one shows an error
		/// giving the vendor's tech phone.
		/// </summary>
		private void resetPasswordButton_Click(object sender, EventArgs e)
		{
			try
			{
				owner.StatusBarText = "Retrieving secret question.  Please wait." ;
				owner.FocusNext() ;
				owner.DisableControls() ;

				string username = usernameTextBox.Text.Trim() ;
				string password = string.Empty ;
				TelneLorConfig tfc = owner.TelneLorSettings ;
				FisProxyClient.FisProxyClientConfig c = new FisProxyClient.FisProxyClientConfig(username, password, tfc.ServiceUrl) ;
				FisProxyClient.Loginer l = new FisProxyClient.Loginer(c) ;

				using (LibGui.BusyControl bc = new LibGui.BusyControl( owner.ProgressControl, owner.ProgressDescriptionControl ))
				{
					BusyControlThreadedRetriever<FisProxyClient.FisService.LoginResult> btr = GetThreadedLogin(bc, l) ;
					btr.Exec();

					if (CheckThreadedRetrieverHelper(btr, "Secret question retrieval cancelled.", "Error retrieving secret question."))
					{
						FisProxyClient.FisService.LoginResult lr = btr.Result ;
						if (string.IsNullOrEmpty(lr.SecretQuestion))
						{
							string phone = owner.AppSettings.VendorInfo.CompanyTechPhone ;
							string message = string.Format(@"No password recovery information has been saved{0}for the specified account.  Please contact{0}technical support at {1} for assistance.", 
								Environment.NewLine, phone) ;
							InfoErrorHelper(message, "No password recovery data found.");
						}
						else
						{
							owner.ShowResetPasswordPanel(username, lr.SecretQuestion) ;
							owner.StatusBarText = "Secret question retrieved.  Ready." ;
						}
					}
				}
			}
			catch (Exception ex)
			{
				owner.StatusBarText = "Error retrieving secret question." ;
				Helper.HandleException(this, ex) ;
			}
			finally
			{
				// Runs on success, on cancel and on exceptions, so the controls disabled above are
				// always turned back on.
				owner.EnableControls() ;
			}
		}
		
		/// <summary>
		/// Checks both fields instead of stopping at the first empty one, so both boxes can show an
		/// error icon together; returns false if either is empty.
		/// </summary>
		private bool CheckInput(string usernameInput, string passwordInput)
		{
			bool noErrors = true ;
			errorShower.Clear() ;
 
			if (usernameInput.Length == 0)
			{
				errorShower.SetIconPadding(usernameTextBox, 5);
				errorShower.SetError(usernameTextBox, "Please enter your user name.");
				noErrors = false ;
			}
			
			if (passwordInput.Length == 0)
			{
				errorShower.SetIconPadding(passwordTextBox, 5);
				errorShower.SetError(passwordTextBox, "Please enter your account password.");
				noErrors = false ;
			}
			
			return noErrors ;
		}

		/// <summary>
		/// Returns the AddressControl only after a successful login. It returns null for missing
		/// input, a cancelled or failed call, or a result rejected by CheckLoginResultHelper.
		/// </summary>
		public override AbstractWizardElement GetNext()
		{
			AddressControl ac = null ;
			NextControl = null ;
			
			try
			{
				string username = usernameTextBox.Text.Trim() ;
				// The user name is trimmed but the password is taken as typed, so leading or
				// trailing spaces become part of the hash.
				string passwd = passwordTextBox.Text ;
				
				if (CheckInput(username, passwd))
				{
					owner.StatusBarText = "Verifying login.  Please wait." ;
					TelneLorConfig tfc = owner.TelneLorSettings ;

					tfc.UserId = username ;

					// passwd was hashed, so no need to hash again
					string passwdHash ;
					// When a stored hash was loaded and left unchanged, tfc.Password already holds
					// it and is sent as is; hashing it here would send the hash of a hash.
					if (false == passwordIsAlreadyHashed)
					{
						// hash the password
						passwdHash = LibUtil.StringUtility.SHA1HashString(passwd) ;

						// update the settings object in case the user
						// wants to save this off
						tfc.Password = passwdHash ;
					}

					FisProxyClient.FisProxyClientConfig c = new FisProxyClient.FisProxyClientConfig(tfc.UserId, tfc.Password, tfc.ServiceUrl) ;
					FisProxyClient.Loginer l = new FisProxyClient.Loginer(c) ;

					using (LibGui.BusyControl bc = new LibGui.BusyControl( owner.ProgressControl, owner.ProgressDescriptionControl ))
					{
						BusyControlThreadedRetriever<FisProxyClient.FisService.LoginResult> btr = GetThreadedLogin(bc, l) ;
						btr.Exec();

						if (CheckThreadedRetrieverHelper(btr, "Login cancelled.", "Error logging in."))
						{
							FisProxyClient.FisService.LoginResult lr = btr.Result ;
							if (CheckLoginResultHelper(lr))
							{
								owner.StatusBarText = "Login succeeded.  Ready." ;
								ac = new AddressControl( this, owner );
								NextControl = ac ;
								// Settings, including the user name and any new hash, are written
								// only after a login succeeds.
								owner.TelneLorSettings.WriteData() ;
								
								if (null == lr.SecretQuestion || 0 == lr.SecretQuestion.Trim().Length)
								{
									owner.InfoNotify("You can create password recovery information for your account by going to Edit -> Change Password Recovery.", "No Password Recovery Data");
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// let our context free exception handler show errors
				// that don't give us the all clear on clearing the next control
				NextControl = null ;
				// A half-built AddressControl is disposed and NextControl is cleared before
				// rethrowing, so no page survives a failed login.
				if( ac != null )
				{
					ac.Dispose() ;
					ac = null ;
				}

				owner.StatusBarText = "Error logging in." ;
				throw ;
			}
			// Also reached when login did not succeed, so LastAddressControl is then set to null.
			owner.LastAddressControl = ac ;
			return NextControl ;
		}
		
		
		/// <summary>
		/// Wraps Loginer.DoLogin in an argument-less delegate so the owner's threaded retriever can
		/// run it with the given busy indicator.
		/// </summary>
		private BusyControlThreadedRetriever<FisProxyClient.FisService.LoginResult> GetThreadedLogin(
			LibGui.BusyControl busyIndicator, FisProxyClient.Loginer input )
		{
			LibGui.ArglessGenericMethod<FisProxyClient.FisService.LoginResult> m = 
				new LibGui.ArglessGenericMethod<FisProxyClient.FisService.LoginResult>( input.DoLogin ) ;
			return new BusyControlThreadedRetriever<FisProxyClient.FisService.LoginResult>(owner, busyIndicator, m) ;
		}
		
		/// <summary>
		/// When this page takes focus, sets the owner's lookups count to -1 and its expiration date
		/// to DateTime.MaxValue, then puts the cursor in the user name box.
		/// </summary>
		public override void InitFocus()
		{
			owner.LookupsRemainingCount = -1 ;
			owner.ExpirationDate = DateTime.MaxValue ;
			owner.ActiveControl = usernameTextBox ;
		}

		private void passwordTextBox_TextChanged(object sender, EventArgs e)
		{
			// Any change to the text, whether typed or set in code, means the box no longer holds
			// the stored hash.
			passwordIsAlreadyHashed = false ;
		}
		
		private void InitHelp()
		{
			string msg = 
				string.Format(
				@"In the event that your account password is lost, you may{0}click here to request that your password be reset.  If{0}you have previously saved password recovery information{0}for your account by going to Edit -> Change Password{0}Recovery, a new password will then be emailed to you."
				, Environment.NewLine
				) ;
			InitHelpHelper(resetPasswordButton, msg);

			string productName = owner.AppSettings.VendorInfo.ProductName ;
			msg = string.Format("Check here to remember your {0}{1}password between sessions.", productName, Environment.NewLine) ;
			InitHelpHelper(rememberPasswdCheckBox, msg);
		}
		
		private LoginControl() : base( null, null )
		{
			InitializeComponent() ;
		}
		
		public LoginControl(AbstractWizardElement previous, 
				ParentWizardForm owner) : base(previous, owner)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Title = "Login";
			string productName = this.owner.AppSettings.VendorInfo.ProductName ;
			this.Description = string.Format("Welcome to {0}.  To begin retrieving property data, enter your login information and then click Next.", productName) ;
			InitHelp();

			string userId = this.owner.TelneLorSettings.UserId ;
			string passwd = string.Empty ;
			// The stored password is loaded only when saving was chosen; what GetNext puts into it
			// is the SHA-1 hash.
			if (this.owner.TelneLorSettings.SavePassword)
				passwd = this.owner.TelneLorSettings.Password ;
			
			this.usernameTextBox.Text = userId ;
			this.passwordTextBox.Text = passwd ;
			this.rememberPasswdCheckBox.Checked = this.owner.TelneLorSettings.SavePassword ;

			// Must come after the Text assignment above, because setting the text fires
			// passwordTextBox_TextChanged, which clears the flag. A loaded hash turns the flag
			// false at the assignment and true again here.
			if (passwd.Length > 0)
			{
				passwordIsAlreadyHashed = true ;
			}
		}

		private void rememberPasswdCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The setting changes at once but is written only by WriteData after a successful
			// login. Setting Checked in the constructor also runs this, with the same value.
			owner.TelneLorSettings.SavePassword = rememberPasswdCheckBox.Checked ;
		}
	}
}
