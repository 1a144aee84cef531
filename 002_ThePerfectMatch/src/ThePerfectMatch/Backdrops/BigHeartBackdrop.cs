using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Backdrops;

internal class BigHeartBackdrop : Backdrop
{
    public BigHeartBackdrop(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }

    private BigHeart[] Hearts;
    private Layer Heart_Layer;
    private Image Gradient_Overlay;
    private Timer ColorChange_Timer;
    private GuidedPoint[] ColorChange_Path;

    public override void Update()
    {
        if (IsActive)
        {
            base.Update();
            foreach (BigHeart h in Hearts)
            {
                h.Animation(RandomGenerator);
            }
            {
                // The timer's progress is mapped to 0..1 and then shaped by ColorChange_Path, so
                // step follows the path's curve rather than a straight line.
                float step = Tool.Path(Tool.TweenValues(0, 1.0f, Tool.GetMilliseconds(ColorChange_Timer.Get_Time()), Tool.GetMilliseconds(ColorChange_Timer.Get_Limit())), ColorChange_Path);
                // Background and overlay tween in opposite directions between the same two
                // colours, so they swap places as step goes from 0 to 1.
                Screen.BG_Color.g = Tool.TweenValues(Tool.GetPercent(228, 255), Tool.GetPercent(149, 255), step, 1.0f);
                Screen.BG_Color.b = Tool.TweenValues(0f, Tool.GetPercent(171, 255), step, 1.0f);
                Gradient_Overlay.Color.g = Tool.TweenValues(Tool.GetPercent(149, 255), Tool.GetPercent(228, 255), step, 1.0f);
                Gradient_Overlay.Color.b = Tool.TweenValues(Tool.GetPercent(171, 255), 0f, step, 1.0f);
            }
        }
    }
}
