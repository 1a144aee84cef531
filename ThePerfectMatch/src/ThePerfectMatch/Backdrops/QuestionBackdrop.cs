using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Backdrops;

internal class QuestionBackdrop : Backdrop
{
    public QuestionBackdrop(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }

    private Question[] Questions;
    private Layer Question_Layer_1, Question_Layer_2;
    private Image Gradient_Overlay;

    public override void Load()
    {
        base.Load();
        // No colour timer here: a fixed green background under a darker green gradient.
        Screen.BG_Color = new COLOR(Tool.GetPercent(60, 255), Tool.GetPercent(170, 255), Tool.GetPercent(70, 255));
        Gradient_Overlay = new Image(Load_Texture2D("Game/Menus/Backdrop/Gradient_3"));
        Gradient_Overlay.Color = new COLOR(0, Tool.GetPercent(110, 255), Tool.GetPercent(40, 255));
        Gradient_Overlay.Add_to_Layer(Scene_Layer);
        // Layer 1 is the fainter one behind, layer 2 the one in front; the questions alternate.
        Question_Layer_1 = new Layer();
        Question_Layer_1.Pos.Z = 1;
        Question_Layer_1.Opacity = .5f;
        Scene_Layer.Add_Layer(Question_Layer_1);
        Question_Layer_2 = new Layer();
        Question_Layer_2.Pos.Z = 2;
        Scene_Layer.Add_Layer(Question_Layer_2);
        Questions = new Question[16];
        for (int i = 0; i < Questions.Length; i++)
        {
            Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/Question"));
            image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Microsoft.Xna.Framework.Vector3(.5f, .5f, 0);
            image.Add_to_Layer(i % 2 == 0 ? Question_Layer_1 : Question_Layer_2);
            Questions[i] = new Question(this, image);
        }
    }

    public override void Update()
    {
        if (IsActive)
        {
            base.Update();
            foreach (Question q in Questions)
            {
                q.Animation(RandomGenerator);
            }
        }
    }
}

public class Question
{
    public Image Img;
    private Timer Movement_Timer, Opacity_Timer;
    private float Scale_Start = 0.25f, Movement, Rotation, End_X, End_Y;
    private GuidedPoint[] Fade_Path;

    public Question(Scene scene, Image image)
    {
        Img = image;
        Movement_Timer = new Timer(scene.Time_Manager);
        // Both timers stop at their limits, with movement at 2 s and fade at 1 s, so every
        // animation is one-shot until restarted.
        Movement_Timer.OnLimitReach = LimitAction.Stop;
        Movement_Timer.Set_Limit(System.TimeSpan.FromSeconds(2));
        // Fade path: it rises from 0 to full opacity, holds there, then drops back to 0.
        Fade_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(1, 60, 20, 0), new GuidedPoint(1, 20, 20, 0), new GuidedPoint(0, 20, 0, 0) };
        Opacity_Timer = new Timer(scene.Time_Manager);
        Opacity_Timer.OnLimitReach = LimitAction.Stop;
        Opacity_Timer.Set_Limit(System.TimeSpan.FromSeconds(1));
    }

    public void Animation(System.Random random)
    {
        // The timers are idle before the first call (still at 0: start part-way through, so the
        // questions are out of step) and once the move has stopped: a new question somewhere else.
        if (!Movement_Timer.IsActive)
        {
            System.TimeSpan start = Movement_Timer.Get_Time() == System.TimeSpan.Zero ? System.TimeSpan.FromMilliseconds(random.Next(0, 2000)) : System.TimeSpan.Zero;
            End_X = random.Next(0, 1280);
            End_Y = random.Next(0, 720);
            Movement = random.Next(40, 120);
            Rotation = (float)(random.NextDouble() - 0.5);
            Movement_Timer.Play();
            Movement_Timer.Set_Time(start);
            Opacity_Timer.Play();
            Opacity_Timer.Set_Time(start);
        }
        // Floats up Movement px to End_X/End_Y over 2 s, straightening from its tilt. It shows
        // only in the first second, growing from Scale_Start to full size along Fade_Path, and
        // then waits unseen for the next move.
        float left = 1f - Tool.GetPercent(Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit()));
        float shown = Tool.GetPercent(Tool.GetMilliseconds(Opacity_Timer.Get_Time()), Tool.GetMilliseconds(Opacity_Timer.Get_Limit()));
        Img.Pos.X = End_X;
        Img.Pos.Y = End_Y + Movement * left;
        Img.Rtn.Z = Rotation * left;
        Img.Scl.X = Img.Scl.Y = Tool.TweenValues(Scale_Start, 1f, shown, 1f);
        Img.Opacity = Tool.Path(shown, Fade_Path);
    }
}
