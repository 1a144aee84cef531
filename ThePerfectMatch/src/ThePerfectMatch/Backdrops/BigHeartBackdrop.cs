/*
 * A backdrop of twelve rising, swaying hearts over a background whose colours slowly cycle. Load
 * sets a yellow background under a pink gradient image, puts the hearts on a layer above it and
 * starts an 8-second colour timer. Each active Update runs every heart's animation with the
 * backdrop's one random generator. It then reads the colour timer to blend the background and the
 * overlay towards each other's colours and back.
 */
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

    public override void Load()
    {
        base.Load();
        // The step-0 colours of Update: a yellow background under a pink gradient.
        Screen.BG_Color = new COLOR(1, Tool.GetPercent(228, 255), 0);
        Gradient_Overlay = new Image(Load_Texture2D("Game/Menus/Backdrop/Gradient"));
        Gradient_Overlay.Color = new COLOR(1, Tool.GetPercent(149, 255), Tool.GetPercent(171, 255));
        Gradient_Overlay.Add_to_Layer(Scene_Layer);
        // The hearts' layer sorts above the overlay.
        Heart_Layer = new Layer();
        Heart_Layer.Pos.Z = 1;
        Scene_Layer.Add_Layer(Heart_Layer);
        // Each heart gets its own Image from the same texture. The BigHeart takes this scene so
        // that its timers run on this scene's Time_Manager.
        Hearts = new BigHeart[12];
        for (int i = 0; i < Hearts.Length; i++)
        {
            Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/BigHeart"));
            image.Add_to_Layer(Heart_Layer);
            Hearts[i] = new BigHeart(this, image);
        }
        // Holds, eases across, holds; the timer reverses, so it comes back the same way.
        ColorChange_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 100, 0), new GuidedPoint(0, 20, 100, 0), new GuidedPoint(1, 60, 100, 0), new GuidedPoint(1, 20, 0, 0) };
        ColorChange_Timer = new Timer(Time_Manager);
        // With Reverse at the 8 s limit, one full yellow-to-pink-and-back cycle takes 16 s.
        ColorChange_Timer.OnLimitReach = LimitAction.Reverse;
        ColorChange_Timer.Set_Limit(System.TimeSpan.FromSeconds(8));
        ColorChange_Timer.Play();
    }

    public override void Update()
    {
        if (IsActive)
        {
            base.Update();
            foreach (BigHeart h in Hearts)
            {
                // Every heart draws from the same RandomGenerator, so the hearts' placements come
                // from one sequence.
                h.Animation(RandomGenerator);
            }
            {
                // The time divided by the limit gives 0 to 1 before the path shapes it; for
                // example, 4 s of 8 gives 0.5.
                float step = Tool.Path(Tool.TweenValues(0, 1.0f, Tool.GetMilliseconds(ColorChange_Timer.Get_Time()), Tool.GetMilliseconds(ColorChange_Timer.Get_Limit())), ColorChange_Path);
                // The two colours trade places. At step 1 the background takes the overlay's
                // starting pink (149, 171) and the overlay takes the background's yellow (228, 0);
                // red stays at 1 for both.
                Screen.BG_Color.g = Tool.TweenValues(Tool.GetPercent(228, 255), Tool.GetPercent(149, 255), step, 1.0f);
                Screen.BG_Color.b = Tool.TweenValues(0f, Tool.GetPercent(171, 255), step, 1.0f);
                Gradient_Overlay.Color.g = Tool.TweenValues(Tool.GetPercent(149, 255), Tool.GetPercent(228, 255), step, 1.0f);
                Gradient_Overlay.Color.b = Tool.TweenValues(Tool.GetPercent(171, 255), 0f, step, 1.0f);
            }
        }
    }
}
