/*
 * Polls the keyboard about every 30 ms to pan the camera and spin a 3D character model in the
 * window. Each timer tick reads the arrow keys (plain for panning, with Shift for manual
 * rotation), R/E/T and 1 to 5 for auto-rotation direction and speed, then rebuilds the model's
 * rotation from the two angle fields and moves the camera by the pan offset. All state lives in
 * the fields, and only the tick handler changes it after construction; Escape closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace yui01
{
    /// <summary>
    /// Window1.xaml の相互作用ロジック
    /// </summary>
    public partial class Window1 : System.Windows.Window
    {
       /// <summary>
       /// Ticks on the UI dispatcher thread, so the handler can touch the scene elements and the
       /// window directly.
       /// </summary>
       DispatcherTimer intervalTimer = new DispatcherTimer();
       /// <summary>
       /// Rotation in degrees about the Y axis (angle) and the X axis (anglex); each update path
       /// wraps them back into 0 to 360.
       /// </summary>
       private float angle = 0, anglex = 0;
       /// <summary>
       /// Pan offset added to the camera's base position; only X and Y are ever changed.
       /// </summary>
       Vector3D pos = new Vector3D(0,0,0);
       /// <summary>
       /// sp is the auto-rotation step in degrees per tick (1 to 5); sw is its direction: 1
       /// decreases angle, -1 increases it, 0 stops it.
       /// </summary>
       private int sp = 3, sw = 0;
       public Window1()
        {
            InitializeComponent();
            // At 30 ms per tick and the default speed of 3, one auto-rotation lap takes 120 ticks,
            // about 3.6 seconds.
            intervalTimer.Interval = TimeSpan.FromMilliseconds(30);
            intervalTimer.Tick += new EventHandler(Update3DEvent);
            intervalTimer.Start();
        }
       int ff1 = 1,ff2 = 1,ff3 = 1,ff4 = 1,ff5 = 1,ff6 = 1,ff7 = 1;
       private void Update3DEvent(object sender, EventArgs e)
       {
           //----------------------------------------------------------移動
           if (Keyboard.IsKeyDown(Key.Right) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftShift))
           {
               // Moving the camera left by 2 makes the model appear to move right; the Shift
               // checks leave Shift+arrow to the rotation code below.
               pos.X = pos.X - 2;
           }
           if (Keyboard.IsKeyDown(Key.Left) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftShift))
           {
               pos.X = pos.X + 2;
           }
           if (Keyboard.IsKeyDown(Key.Up) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftShift))
           {
               pos.Y = pos.Y - 2;
           }
           if (Keyboard.IsKeyDown(Key.Down) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftShift))
           {
               pos.Y = pos.Y + 2;
           }

           //----------------------------------------------------------オートローテートスイッチ操作
           if (Keyboard.IsKeyDown(Key.R))
           {
               // When several of R, E and T are held, the last check wins, so T overrides both.
               sw = -1;
           }
           if (Keyboard.IsKeyDown(Key.E))
           {
               sw = 1;
           }
           if (Keyboard.IsKeyDown(Key.T))
           {
               sw = 0;
           }

           if (Keyboard.IsKeyDown(Key.NumPad1) || Keyboard.IsKeyDown(Key.D1))
           {
               sp = 1;
           }
           if (Keyboard.IsKeyDown(Key.NumPad2) || Keyboard.IsKeyDown(Key.D2))
           {
               sp = 2;
           }
           if (Keyboard.IsKeyDown(Key.NumPad3) || Keyboard.IsKeyDown(Key.D3))
           {
               sp = 3;
           }
           if (Keyboard.IsKeyDown(Key.NumPad4) || Keyboard.IsKeyDown(Key.D4))
           {
               sp = 4;
           }
           if (Keyboard.IsKeyDown(Key.NumPad5) || Keyboard.IsKeyDown(Key.D5))
           {
               sp = 5;
           }

           if (sw == 1)
           {
               // Example: angle 2 and sp 3 give -1, which wraps to 359.
               angle = angle - sw * sp;
               // The wrap keeps angle within 0 to 360. One wrap is enough because a step is
               // never more than 5 degrees.
               if (angle < 0)
               {
                   angle = angle + 360;
               }

           }
           if (sw == -1)
           {
               // With sw at -1 this adds sp, e.g. angle 358 and sp 5 give 363, which wraps to 3.
               angle = angle - sw * sp;
               if (angle >= 360)
               {
                   angle = angle - 360;
               }
           }

           //--------------------------------------------------------手動回転
           if (Keyboard.IsKeyDown(Key.Left))
           {
               // Shift+Left turns by a fixed 5 degrees per tick, independent of sp, and adds to
               // any auto-rotation already applied in the same tick.
               if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
               {
                   angle = angle - 5;
                   if (angle < 0)
                   {
                       angle = angle + 360;
                   }
               }
           }
           if (Keyboard.IsKeyDown(Key.Right))
           {
               if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift)) 
               {
                   angle = angle + 5;
                   if (angle >= 360)
                   {
                       angle = angle - 360;
                   }
               }
           }
           if (Keyboard.IsKeyDown(Key.Up))
           {
               if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
               {
                   anglex = anglex - 5;
                   if (anglex < 0)
                   {
                       anglex = anglex + 360;
                   }
               }
           }
           if (Keyboard.IsKeyDown(Key.Down))
           {
               if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
               {
                   anglex = anglex + 5;
                   if (anglex >= 360)
                   {
                       anglex = anglex - 360;
                   }
               }
           }

           //----------------------------------------------------------終了
           if (Keyboard.IsKeyDown(Key.Escape))
           {
               Close();
           }

           Matrix3D matrix_Model3D = new Matrix3D();
           // The Quaternion constructor takes degrees, matching the units of angle and anglex.
           Quaternion quaternion = new Quaternion(new Vector3D(0, 1, 0), angle);
           Quaternion quaternionx = new Quaternion(new Vector3D(1, 0, 0), anglex);
           // Rotate appends, so the Y turn is applied first and the X tilt then acts about the
           // fixed world X axis, not the model's turned axis.
           matrix_Model3D.Rotate(quaternion);
           matrix_Model3D.Rotate(quaternionx);
           // A fresh transform replaces the previous one each tick, so the rotation is always
           // built from the absolute angles rather than accumulated.
           MatrixTransform3D matrixTransform_Model3D = new MatrixTransform3D(matrix_Model3D);

           Character_ui_seifukufuyu01_Character_0.Transform = matrixTransform_Model3D;

           // The pan offset shifts the camera from its base point (0, 150, 800).
           Camera_ui_seifukufuyu01.Position = new Point3D(pos.X +  0, pos.Y + 150, pos.Z + 800); 
       }
    }
}
