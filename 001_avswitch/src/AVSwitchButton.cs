/*
 * Wraps a picture-style C4Button that stands for one cell of a switch grid and keeps its six state
 * images in step with a connection state. The constructor places and sizes the button, then sets
 * the state to not-selected. The state setter copies the matching image set from the parent
 * ControlControl and repaints the button. Because the parent's image fields are read at every
 * state change, they must be loaded before the constructor runs. SetTag and ExtractTagValues pack
 * and unpack a grid position as Y*100+X.
 */
using System.Drawing;
using System.Windows.Forms;

using Quasario;
using Quasario.Common;
using Quasario.Common.Driver;

namespace avswitch
{
	public class AVSwitchButton
		{
	#region Enums

			// Most parts of this driver will assume that 'Undefined' is the first value in this state, then not selected,
			// audio only, video only, and selected, so do not rearrange this enum without making sure everything
			// is updated accordinly.
			public enum SwitchButtonState
				{
					/// <summary>
					/// UNDEFINED is 0, so a new m_CurrentState holds it until the constructor sets
					/// a real state.
					/// </summary>
					UNDEFINED,
					NOT_SELECTED,
					AUDIO_ONLY,
					VIDEO_ONLY,
					SELECTED,
					// The names ControlControl gives the states.
					IO_NOT_CONNECTED = NOT_SELECTED,
					AUDIO_CONNECTED = AUDIO_ONLY,
					VIDEO_CONNECTED = VIDEO_ONLY,
					IO_CONNECTED = SELECTED
				};

	#endregion

	#region Members

        public C4Button IOButtonImage;
		/// <summary>
		/// Supplies every state image; a null parent makes the first state change throw.
		/// </summary>
		private ControlControl m_ParentControl = null;
		private SwitchButtonState m_CurrentState;
	#endregion

	#region Constructor

		public AVSwitchButton( ControlControl Parent )
			{
				m_ParentControl = Parent;


				IOButtonImage = new Quasario.Common.Driver.C4Button();
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));

				// IOButtonTemplate

				
				IOButtonImage.BackColor = System.Drawing.Color.Transparent;
				IOButtonImage.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
				IOButtonImage.Enabled = true;
				IOButtonImage.Location = new System.Drawing.Point(136, 136);
				IOButtonImage.Name = "IOButtonTemplate";
				IOButtonImage.Size = new System.Drawing.Size(44, 44);
				IOButtonImage.State = Quasario.Common.Driver.C4ButtonState.C4BUTTON_STATE_NORMAL;
				IOButtonImage.Style = Quasario.Common.Driver.C4Style.C4STYLE_PICTURE;
				IOButtonImage.Visible = true;

				// m_CurrentState still holds UNDEFINED here, so this value differs and the setter
				// loads the not-selected images; without this line the button would carry none of
				// the parent's images.
				this.CurrentState = SwitchButtonState.NOT_SELECTED;
			}
	#endregion

	#region Properties

		public SwitchButtonState CurrentState
			{
				get { return ( this.m_CurrentState ); }
				set
					{
						// Setting the state it already has skips the image copy and repaint. Any
						// value without a case, such as UNDEFINED, leaves the images as they were
						// but is still stored as the current state.
						if ( m_CurrentState != value )
							{
								switch( value )
									{
										case SwitchButtonState.NOT_SELECTED: IOButtonImage.Depress = m_ParentControl.m_UnSelectedDepressImage;
																			IOButtonImage.Disabled = m_ParentControl.m_UnSelectedDisabledImage;
																			IOButtonImage.Hover = m_ParentControl.m_UnSelectedHoverImage;
																			IOButtonImage.Image = m_ParentControl.m_UnSelectedImageImage;
																			IOButtonImage.Normal = m_ParentControl.m_UnSelectedNormalImage;
																			IOButtonImage.Selected = m_ParentControl.m_UnSelectedSelectedImage;
																			break;

										case SwitchButtonState.AUDIO_ONLY: IOButtonImage.Depress = m_ParentControl.m_AudioOnlyDepressImage;
																		   IOButtonImage.Disabled = m_ParentControl.m_AudioOnlyDisabledImage;
																		   IOButtonImage.Hover = m_ParentControl.m_AudioOnlyHoverImage;
																		   IOButtonImage.Image = m_ParentControl.m_AudioOnlyImageImage;
																		   IOButtonImage.Normal = m_ParentControl.m_AudioOnlyNormalImage;
																		   IOButtonImage.Selected = m_ParentControl.m_AudioOnlySelectedImage;
																		   break;

										case SwitchButtonState.VIDEO_ONLY: IOButtonImage.Depress = m_ParentControl.m_VideoOnlyDepressImage;
																		   IOButtonImage.Disabled = m_ParentControl.m_VideoOnlyDisabledImage;
																		   IOButtonImage.Hover = m_ParentControl.m_VideoOnlyHoverImage;
																		   IOButtonImage.Image = m_ParentControl.m_VideoOnlyImageImage;
																		   IOButtonImage.Normal = m_ParentControl.m_VideoOnlyNormalImage;
																		   IOButtonImage.Selected = m_ParentControl.m_VideoOnlySelectedImage;
																		   break;

										case SwitchButtonState.SELECTED: IOButtonImage.Depress = m_ParentControl.m_SelectedDepressImage;
																		 IOButtonImage.Disabled = m_ParentControl.m_SelectedDisabledImage;
																		 IOButtonImage.Hover = m_ParentControl.m_SelectedHoverImage;
																		 IOButtonImage.Image = m_ParentControl.m_SelectedImageImage;
																		 IOButtonImage.Normal = m_ParentControl.m_SelectedNormalImage;
																		 IOButtonImage.Selected = m_ParentControl.m_SelectedSelectedImage;
																		 break;
										default: break;
									}

								// Forces a repaint so the new image set shows at once rather than
								// at the next unrelated redraw.
								IOButtonImage.Invalidate();

								m_CurrentState = value;
							}
					}
			}
	#endregion

	#region Methods
			/// <summary>
			/// The tag is the string of Y*100+X, so X=3, Y=12 gives "1203". X must stay below 100
			/// or it spills into the Y part.
			/// </summary>
			public void SetTag( int XVal, int YVal )
				{
					this.IOButtonImage.Tag = ((YVal * 100) + XVal).ToString();
				}

		/// <summary>
		/// Reverses SetTag for a tag already parsed to an int: 1203 gives Y=12 and X=3.
		/// </summary>
		public static void ExtractTagValues( int InVal, ref int XVal, ref int YVal )
			{
				YVal = InVal / 100;
				XVal = InVal % 100;
			}

	#endregion
		}		// End Class 'AVSwitchButton'
}		// End Namespace
