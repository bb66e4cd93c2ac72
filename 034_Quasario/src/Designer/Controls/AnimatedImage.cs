/*
 * Plays a multi-frame image once, or in a loop, at a fixed rectangle on a host control. Start
 * hooks the control's Paint event and registers with ImageAnimator. Each frame-change notification
 * invalidates the rectangle, and the paint handler draws the image and then advances its frame.
 * After one pass through the frame count, the end is handled on the control's thread through
 * BeginInvoke: the animation stops, AnimationComplete fires, and with repeat set it starts again
 * at the same position.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
    public class AnimatedImage
    {
        private Control m_control;
        private Image m_image;
        private int m_frames;
        /// <summary>
        /// Frame-change notifications counted since Start. It runs from 0 up to m_frames + 1, and
        /// any notification after that is ignored.
        /// </summary>
        private int m_currentFrame;
        /// <summary>
        /// Where the image is drawn and which area is invalidated. It is sized to the image and
        /// moved by each Start(x, y, ...).
        /// </summary>
        private Rectangle m_rect;
        private bool m_repeat;
        public event AnimationCompleteEventHandler AnimationComplete;

        public AnimatedImage(Image image, Control control, int x, int y)
        {
            m_image = image;
            m_control = control;
            m_rect = new Rectangle(x, y, m_image.Width, m_image.Height);
            // m_image is a gif, this gets the frame count
            FrameDimension dimension = new FrameDimension (m_image.FrameDimensionsList [0]);
            m_frames = m_image.GetFrameCount(dimension); 
            m_repeat = false;
        }

        public void Start(int x, int y, bool repeat)
        {
            // Stopping first keeps repeated Start calls from attaching the Paint handler and the
            // ImageAnimator callback twice.
            this.Stop();
            m_rect = new Rectangle(x, y, m_image.Width, m_image.Height);
            m_repeat = repeat;
            m_currentFrame = 0;
            m_control.Paint += new PaintEventHandler(this.OnPaint);
            ImageAnimator.Animate(m_image, new EventHandler(this.OnFrameChanged));
            m_control.Invalidate(m_rect);
        }

        public void Start(bool repeat)
        {
            this.Start(m_rect.X, m_rect.Y, repeat);
        }

        public void Start()
        {
            this.Start(m_rect.X, m_rect.Y, false);
        }

        public void Stop()
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler that Start added.
            m_control.Paint -= new PaintEventHandler(this.OnPaint);
            ImageAnimator.StopAnimate(m_image, new EventHandler(this.OnFrameChanged));
            m_control.Invalidate(m_rect);
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // Example with 3 frames: notifications one to three raise the count to 3 and repaint,
            // and the fourth sees 3 == m_frames and ends the run.
            if (m_currentFrame < m_frames)
            {
                m_currentFrame++;
                m_control.Invalidate(m_rect);
            }
            else if (m_currentFrame == m_frames)
            {
                m_currentFrame++;
                // A control without a window (closed or disposed) takes no BeginInvoke: the
                // animation only stops.
                if (!m_control.IsHandleCreated)
                {
                    this.Stop();
                    return;
                }
                // ImageAnimator raises frame changes on its own thread, so stopping, the
                // completion event and any restart are marshalled to the control's thread.
                m_control.BeginInvoke(new MethodInvoker(delegate
                {
                    this.Stop();

                    if (AnimationComplete != null)
                    {
                        AnimationComplete();
                    }

                    if (m_repeat)
                    {
                        this.Start(m_repeat);
                    }
                }));
            }
        }

        private void OnPaint(Object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(m_image, m_rect);
            // Advances the image to the frame now due, so the next paint shows it.
            ImageAnimator.UpdateFrames(m_image);
        }
    }
}
