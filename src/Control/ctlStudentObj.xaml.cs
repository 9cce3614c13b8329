/*
 * Shows an entry's avatar in a WPF control. On load it reads the entPoetry from DataContext and
 * uses a bundled image when avatar is empty. Otherwise a background thread downloads the picture
 * and queues the bitmap build on the dispatcher.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SelroRex.Control {
	/// <summary>
	/// ctlStudentObj.xaml 的交互逻辑
	/// </summary>
	public partial class ctlStudentObj : UserControl {
		public ctlStudentObj() {
			InitializeComponent();
		}

		private void txtTop_MouseEnter(object sender, MouseEventArgs e) {
			// Hovering gives the top text a faint 0.1 opacity, and leaving sets it back to 0.
			txtTop.Opacity = 0.1;
		}

		private void txtTop_MouseLeave(object sender, MouseEventArgs e) {
			txtTop.Opacity = 0;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			try {
				entPoetry ent = (entPoetry)this.DataContext;
				if (ent.avatar == "") {
					imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\TX.png"));
					return;
				}

				//匿名线程
				Thread t = null;
				// The download runs off the UI thread, and only the dispatcher callback touches
				// imgIcon.
				t = new Thread(delegate() {
					MemoryStream ms = null;
					try {
						ms = csHttpHelper.PicIsOk(ent.avatar);
						if (ms != null) {
							imgIcon.Dispatcher.BeginInvoke((Action)delegate() {
								try {
									BitmapImage bitmap = new BitmapImage();
									bitmap.BeginInit();
									// The bytes are copied into their own stream, so decoding does
									// not depend on ms, which is closed next.
									bitmap.StreamSource = new MemoryStream(ms.ToArray());
									bitmap.EndInit();
									imgIcon.Source = bitmap;
									ms.Close();
								} catch (Exception) {
									ms.Close();
								}
							});
						}
					} catch (Exception) {
						if (ms != null) {
							ms.Close();
						}
					}
				});
				t.Start();
			} catch (Exception ex) {

			}
		}
	}
}
