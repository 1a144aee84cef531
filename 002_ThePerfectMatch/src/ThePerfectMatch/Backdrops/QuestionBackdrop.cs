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
}
