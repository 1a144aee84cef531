using System;

using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements;
using GameFrame.Renderers;

namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Base for anything drawn from parts: Body sits inside Parts_Frame, and Parts slides the whole
    /// frame along X.
    /// </summary>
    public class Character
    {
        public GuiAction Parts;
        public Frame Parts_Frame;

        public Frame Body;
        public Image Eyes;
        public Image Mouth;

        public Character(OptionsData settings, Scene scene)
        {
            Parts_Frame = new Frame();
            Body = new Frame();
            Parts_Frame.Add_Frame(Body);

            Parts = new GuiAction(settings, scene, Parts_Frame);
            // Timer stopped at setup so nothing moves until a Set_Move call and Play.
            Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(1.25));
            Parts.MoveX_Timer.OnLimitReach = LimitAction.Stop;
            Parts.MoveX_Bounce = 0.05f;
            Parts.MoveX_Timer.Stop();
        }

        /// <summary>
        /// The base versions only reset timing and bounce; subclasses set start and finish X
        /// afterwards so their positions are not overwritten.
        /// </summary>
        public virtual void Set_MoveInAcross()
        {
            Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(1.25));
            Parts.MoveX_Bounce = 0.05f;
            Parts.Set_MoveIn();
        }

        public virtual void Set_MoveIn()
        {
            Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(1.25));
            Parts.MoveX_Bounce = 0.05f;
            Parts.Set_MoveIn();
        }

        public virtual void Set_MoveOut()
        {
            Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(1.25));
            Parts.MoveX_Bounce = 0.05f;
            Parts.Set_MoveOut();
        }

        public void Blink()
        {
        }
    }

    public class Host : Character
    {
        public Host(OptionsData settings, Scene scene)
            : base(settings, scene)
        {
        }
    }

    public class MaleHost : Host
    {
        public override void Set_MoveInAcross()
        {
            base.Set_MoveInAcross();

            // The male host slides in across from +1000 to his spot at -450, or in from -1000 on
            // his own side; the female host mirrors this at +450.
            Parts.MoveX_Start = 1000.0f;
            Parts.MoveX_Finish = -450;
        }

        public override void Set_MoveIn()
        {
            base.Set_MoveIn();

            Parts.MoveX_Start = -1000.0f;
            Parts.MoveX_Finish = -450;
        }

        public override void Set_MoveOut()
        {
            base.Set_MoveOut();

            Parts.MoveX_Start = -450;
            Parts.MoveX_Finish = -1000.0f;
        }
    }

    public class FemaleHost : Host
    {
        public override void Set_MoveInAcross()
        {
            base.Set_MoveInAcross();

            Parts.MoveX_Start = -1000.0f;
            Parts.MoveX_Finish = 450;
        }

        public override void Set_MoveIn()
        {
            base.Set_MoveIn();

            Parts.MoveX_Start = 1000.0f;
            Parts.MoveX_Finish = 450;
        }

        public override void Set_MoveOut()
        {
            base.Set_MoveOut();

            Parts.MoveX_Start = 450;
            Parts.MoveX_Finish = 1000.0f;
        }
    }

    public class Participant : Character
    {
        public string Name;
        public string Gender;

        public VoiceBox Voice;

        public Image Physique;
        public Image Physique_Light;

        public Image Clothes;
        public Image Clothes_Light;

        public Image Pants;

        public Image Face;
        public Image Face_Light;

        public Image HairTop;
        public Image HairTop_Light;

        public Image HairFront_Light;
        public Image HairFront;
        public Image HairBack;
        public Image HairSide;

        public Image Brows;

        public Image Eyes;
        public Image Mouth;
        public Image Nose;
        public Image Blush;
        public Image Freckles;

        public Image Whites;
        public Image Pupils;
        public Image Pupils_Light;

        public PersonalInfo Personal_Info;

        public float Compatibility;

        public bool AlreadyChosen;

        public Frame Head;

        private Camera PictureTaker;

        public Image Framing;
        public Image Picture;
        public Image Background;
        public Frame Picture_Frame;

        /// <summary>
        /// Greys the body and picture to 50% and marks the participant so they cannot be chosen
        /// again.
        /// </summary>
        public void Choose()
        {
            AlreadyChosen = true;

            Body.Color.r = 0.5f;
            Body.Color.g = 0.5f;
            Body.Color.b = 0.5f;

            Picture.Color.r = 0.5f;
            Picture.Color.g = 0.5f;
            Picture.Color.b = 0.5f;
        }

        /// <summary>
        /// Picture is replaced by the camera's rendering, so it must run before Choose, or the grey
        /// tint would go onto a picture that is then replaced.
        /// </summary>
        public void Take_Picture(Graphics2DRenderer renderer)
        {
            renderer.Process(PictureTaker);
            Picture = PictureTaker.Rendering;
        }
    }

    public class PersonalInfo
    {
        public PersonalityTraits Personality;
        public Interests Interest;
        public Appearances Appearance;

        public PersonalInfo()
        {
            Personality = new PersonalityTraits();
            Interest = new Interests();
            Appearance = new Appearances();
        }

        public PersonalInfo(PersonalityTraits personality, Interests interest, Appearances appearance)
        {
            this.Personality = personality;
            this.Interest = interest;
            this.Appearance = appearance;
        }
    }

    public class PersonalityTraits
    {
        public HasTrait Outgoing;
        public HasTrait Sociable;
        public HasTrait Perceptive;
        public HasTrait Attentive;

        public enum HasTrait
        {
            Yes,
            No
        };

        public PersonalityTraits()
        {
            Outgoing = HasTrait.Yes;
            Sociable = HasTrait.Yes;
            Perceptive = HasTrait.Yes;
            Attentive = HasTrait.Yes;
        }

        public PersonalityTraits(HasTrait outgoing, HasTrait sociable, HasTrait perceptive, HasTrait attentive)
        {
            Outgoing = outgoing;
            Sociable = sociable;
            Perceptive = perceptive;
            Attentive = attentive;
        }
    }

    public class Interests
    {
        public enum Subjects
        {
            Art,
            Entertainment,
            Cooking,
            Athletics,
            Outdoors,
            Math,
            Science,
            History,
            Agriculture,
            Education
        };

        /// <summary>
        /// Always four interests; the constructors fill every slot.
        /// </summary>
        public Subjects[] Subject = new Subjects[4];

        public Interests()
        {
            Subject[0] = Subjects.Art;
            Subject[1] = Subjects.Entertainment;
            Subject[2] = Subjects.Athletics;
            Subject[3] = Subjects.Science;
        }

        public Interests(Subjects subject_1, Subjects subject_2, Subjects subject_3, Subjects subject_4)
        {
            Subject[0] = subject_1;
            Subject[1] = subject_2;
            Subject[2] = subject_3;
            Subject[3] = subject_4;
        }
    }

    public class Appearances
    {
        public enum PhysiqueType
        {
            Small,
            Medium,
            Large
        };

        public enum FaceShape
        {
            Thin,
            Average,
            Full
        };

        public enum HairColor
        {
            Black,
            Brown,
            Blond,
            Red
        };

        public enum EyeColor
        {
            Brown,
            Blue,
            Green
        };

        public enum SkinColor
        {
            Light,
            Medium,
            Dark
        };

        public PhysiqueType Physique;
        public FaceShape Face_Shape;
        public HairColor Hair_Color;
        public EyeColor Eye_Color;
        public SkinColor Skin_Color;

        public Appearances()
        {
            Physique = PhysiqueType.Small;
            Face_Shape = FaceShape.Thin;
            Hair_Color = HairColor.Black;
            Eye_Color = EyeColor.Brown;
            Skin_Color = SkinColor.Light;
        }

        public Appearances(PhysiqueType physique, FaceShape face, HairColor hair_color, EyeColor eye_color, SkinColor skin_color)
        {
            Physique = physique;
            Face_Shape = face;
            Hair_Color = hair_color;
            Eye_Color = eye_color;
            Skin_Color = skin_color;
        }
    }
}
