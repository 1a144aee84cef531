/*
 * Builds the show's on-screen people from layered images and slides them along X. Character nests
 * Body in Parts_Frame and drives that frame through the GuiAction Parts; the Set_Move methods
 * reset Parts' X move, then each host subclass sets its own start and finish spots. Participant
 * stacks tinted body, face and hair textures, chosen from its PersonalInfo and its number, and
 * photographs its head with a camera to make a framed picture. Choose greys the body and that
 * picture. PersonalInfo, PersonalityTraits, Interests and Appearances are plain data, and the
 * Appearances enum values index Participant's colour tables.
 */
using System;

using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements;
using GameFrame.Renderers;
using Microsoft.Xna.Framework;

namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Base for anything drawn from parts: Body sits inside Parts_Frame, and Parts slides the whole
    /// frame along X.
    /// </summary>
    public class Character
    {
        /// <summary>
        /// Slides Parts_Frame, and with it Body and everything added to Body, between the MoveX
        /// start and finish values.
        /// </summary>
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

            // Made without a layer; screens attach it with Parts.Add_to_Layer and take it off
            // again with Remove_from_Layer.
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
            // The base Set_MoveInAcross and Set_MoveIn have the same body; only the subclass
            // overrides tell them apart, through the start and finish they set.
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

    /// <summary>
    /// Adds nothing to Character, so the two hosts differ only in texture and in the side of the
    /// screen they stand on.
    /// </summary>
    public class Host : Character
    {
        public Host(OptionsData settings, Scene scene)
            : base(settings, scene)
        {
        }
    }

    public class MaleHost : Host
    {
        public MaleHost(OptionsData settings, Scene scene)
            : base(settings, scene)
        {
            // The body texture is centred on the frame's origin, so MoveX_Finish places the host's
            // centre at that X.
            Image body = new Image(scene.Load_Texture2D("Game/Characters/Male_Host"));
            body.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Body.Add_Image(body);
        }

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

            // The move starts from the fixed spot, not from the current X, so a host standing
            // elsewhere jumps to -450 before leaving.
            Parts.MoveX_Start = -450;
            Parts.MoveX_Finish = -1000.0f;
        }
    }

    public class FemaleHost : Host
    {
        public FemaleHost(OptionsData settings, Scene scene)
            : base(settings, scene)
        {
            Image body = new Image(scene.Load_Texture2D("Game/Characters/Female_Host"));
            body.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Body.Add_Image(body);
        }

        public override void Set_MoveInAcross()
        {
            base.Set_MoveInAcross();

            Parts.MoveX_Start = -1000.0f;
            Parts.MoveX_Finish = 450;
        }

        public override void Set_MoveIn()
        {
            base.Set_MoveIn();

            // Set_MoveIn enters from her own right side, while Set_MoveInAcross crosses from the
            // far left to reach the same spot.
            Parts.MoveX_Start = 1000.0f;
            Parts.MoveX_Finish = 450;
        }

        public override void Set_MoveOut()
        {
            base.Set_MoveOut();

            // The exit is the reverse of Set_MoveIn: from her spot back out past the right edge.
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

        /// <summary>
        /// Read by the results screen, where a value of 0.5 or more counts as a good match.
        /// </summary>
        public float Compatibility;

        /// <summary>
        /// Set only by Choose, and never cleared in this class.
        /// </summary>
        public bool AlreadyChosen;

        /// <summary>
        /// Holds every face and hair part; it sits 150 units above Body's centre, and PictureTaker
        /// frames it for the portrait.
        /// </summary>
        public Frame Head;

        /// <summary>
        /// Draws only Head, so the portrait shows the face and hair without the body.
        /// </summary>
        private Camera PictureTaker;

        public Image Framing;
        public Image Picture;
        public Image Background;
        public Frame Picture_Frame;

        /// <summary>
        /// Compatibility is the candidate's likeness to the contestant, 0 to 1 (1 for the
        /// contestant). Every participant speaks from the one voice folder that is loaded, at its
        /// own pitch.
        /// </summary>
        public Participant(OptionsData settings, Scene scene, string name, string gender, int number, float pitch, PersonalInfo personal_info, float compatibility)
            : base(settings, scene)
        {
            Name = name;
            Gender = gender;
            Personal_Info = personal_info;
            Compatibility = compatibility;

            // The folder depends only on gender, so two participants of the same gender sound
            // different only through Pitch.
            Voice = new VoiceBox(scene, "Participants/" + gender + "/1/");
            Voice.Pitch = pitch;

            // Parts are stacked back to front, the face's in Head. The appearance picks the body,
            // clothes and face and tints skin, hair and pupils; the styles it leaves open follow
            // the participant's number.
            string shared = "Game/Characters/Participants/";
            string own = shared + gender + "/";
            // Enum values start at 0 while texture numbers start at 1, so Medium (1) loads Body_2
            // and Clothes_2.
            int physique = (int)personal_info.Appearance.Physique + 1;
            // Casting the enum to int picks the palette entry, so Dark (2) takes the third skin
            // colour.
            COLOR skin = Skin_Colors[(int)personal_info.Appearance.Skin_Color];
            COLOR hair = Hair_Colors[(int)personal_info.Appearance.Hair_Color];
            Head = new Frame();
            Head.Pos.Y = -150;
            Body.Add_Frame(Head);

            // Styles cycle with the participant's number; for number 6 this gives Hair_Back_3,
            // Eyes_2, Brow_7, Nose_1, Mouth_7 and Hair_Front_7, assuming number is not negative.
            HairBack = Add_Part(scene, Head, own + "Hair_Back_" + (number % 4 + 1), hair);
            Physique = Add_Part(scene, Body, own + "Body_" + physique, skin);
            // Light overlays take no tint, so they keep their texture colour over the tinted part
            // below them.
            Physique_Light = Add_Part(scene, Body, own + "Body_Light", null);
            Pants = Add_Part(scene, Body, own + "Pants", null);
            Clothes = Add_Part(scene, Body, own + "Clothes_" + physique, null);
            Clothes_Light = Add_Part(scene, Body, own + "Clothes_Light", null);
            Face = Add_Part(scene, Head, own + "Face_" + ((int)personal_info.Appearance.Face_Shape + 1), skin);
            Face_Light = Add_Part(scene, Head, shared + "Face_Light", null);
            Blush = Add_Part(scene, Head, shared + "Blush", null);
            Freckles = Add_Part(scene, Head, shared + "Freckles", null);
            Whites = Add_Part(scene, Head, shared + "Whites", null);
            Pupils = Add_Part(scene, Head, own + "Pupils", Eye_Colors[(int)personal_info.Appearance.Eye_Color]);
            Pupils_Light = Add_Part(scene, Head, own + "Pupils_Light", null);
            Eyes = Add_Part(scene, Head, own + "Eyes_" + (number % 5 + 1), null);
            Brows = Add_Part(scene, Head, shared + "Brow_" + (number % 10 + 1), hair);
            Nose = Add_Part(scene, Head, shared + "Nose_" + (number % 3 + 1), null);
            Mouth = Add_Part(scene, Head, shared + "Mouth_" + (number % 10 + 1), null);
            HairSide = Add_Part(scene, Head, own + "Hair_Side_" + (number % 4 + 1), hair);
            HairFront = Add_Part(scene, Head, own + "Hair_Front_" + (number % 7 + 1), hair);
            // Uses the same number % 7 index as HairFront, so the highlight always matches the
            // hair front it covers.
            HairFront_Light = Add_Part(scene, Head, own + "Hair_Front_" + (number % 7 + 1) + "_Light", null);
            HairTop = Add_Part(scene, Head, own + "Hair_Top_" + (number % 4 + 1), hair);
            HairTop_Light = Add_Part(scene, Head, own + "Hair_Top_" + (number % 4 + 1) + "_Light", null);

            // PictureTaker looks at the head; its rendering becomes Picture, between the
            // background and the framing that match makers tint.
            PictureTaker = new Camera();
            // View and screen are both 192 square, so the head is drawn at one-to-one scale.
            PictureTaker.Screen.Width = PictureTaker.View.Width = 192;
            PictureTaker.Screen.Height = PictureTaker.View.Height = 192;
            PictureTaker.Screen.Pos_Cntr = new Vector3(.5f, .5f, 0);
            PictureTaker.Screen.Pos.Z = 1;
            // With Head.Pos.Y at -150 the view spans X -96 to 96 and Y -246 to -54, a square
            // centred on the head.
            PictureTaker.View.Pos = new Vector3(-96, Head.Pos.Y - 96, 0);
            PictureTaker.Clear_BG = false;
            Head.Add_to_Camera(PictureTaker);

            Picture_Frame = new Frame();
            // Add_Part gives these a stacked Z, but the next two lines overwrite it, keeping depth
            // 1 free between them for the portrait.
            Background = Add_Part(scene, Picture_Frame, "Game/Menus/Picture_BG", null);
            Framing = Add_Part(scene, Picture_Frame, "Game/Menus/Picture_Border", null);
            Background.Pos.Z = 0;
            Framing.Pos.Z = 2;
        }

        /// <summary>
        /// The entries follow the enum orders in Appearances: three skin colours, four hair
        /// colours, three eye colours. Adding an enum value without a matching entry here would
        /// make the lookup go out of range.
        /// </summary>
        static COLOR[] Skin_Colors = { new COLOR(1, .87f, .77f), new COLOR(.85f, .65f, .5f), new COLOR(.5f, .35f, .25f) };
        static COLOR[] Hair_Colors = { new COLOR(.15f, .15f, .15f), new COLOR(.45f, .3f, .15f), new COLOR(1, .9f, .5f), new COLOR(.8f, .3f, .1f) };
        static COLOR[] Eye_Colors = { new COLOR(.45f, .3f, .1f), new COLOR(.3f, .5f, 1), new COLOR(.3f, .7f, .3f) };

        /// <summary>
        /// Puts the image centred in the frame, in front of the parts added before it.
        /// </summary>
        private Image Add_Part(Scene scene, Frame frame, string texture, COLOR tint)
        {
            Image part = new Image(scene.Load_Texture2D(texture));
            part.Pos_Cntr = new Vector3(.5f, .5f, 0);
            // Z counts the images already in Body and Head: HairBack gets 0, Physique 1,
            // Physique_Light 2, so each new part is drawn in front of the ones before it.
            part.Pos.Z = Body.Images.Count + Head.Images.Count;
            // A null tint leaves the image colour as loaded; only skin, hair and pupil parts pass
            // a colour.
            if (tint != null)
            {
                // A new COLOR is made for each part, so changing one part's colour later does not
                // change the shared static palette entry.
                part.Color = new COLOR(tint.r, tint.g, tint.b);
            }
            frame.Add_Image(part);
            return part;
        }

        /// <summary>
        /// Greys the body and picture to 50% and marks the participant so they cannot be chosen
        /// again.
        /// </summary>
        public void Choose()
        {
            // Greying is done on Body's colour, while Picture needs its own tint because it sits
            // in Picture_Frame, outside Body.
            AlreadyChosen = true;

            Body.Color.r = 0.5f;
            Body.Color.g = 0.5f;
            Body.Color.b = 0.5f;

            // Picture is null until Take_Picture has run, so calling Choose before that throws.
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
            // Draws the head into the camera's rendering with the given renderer; the portrait
            // shows the head as it looks at the moment of the call.
            renderer.Process(PictureTaker);
            Picture = PictureTaker.Rendering;
            // Added after Background and Framing, so Picture is the last image in Picture_Frame.
            Picture_Frame.Add_Image(Picture);
        }
    }

    /// <summary>
    /// Groups the three kinds of data that describe a participant; the parameterless constructor
    /// fills each with its own default constructor.
    /// </summary>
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

        /// <summary>
        /// Yes is the first member, 0, so a new HasTrait defaults to Yes just as the default
        /// constructor does.
        /// </summary>
        public enum HasTrait
        {
            Yes,
            No
        };

        public PersonalityTraits()
        {
            // By default every trait is Yes.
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

        /// <summary>
        /// The default set is Art, Entertainment, Athletics and Science; Subject keeps its length
        /// of 4 whichever constructor runs.
        /// </summary>
        public Interests()
        {
            Subject[0] = Subjects.Art;
            Subject[1] = Subjects.Entertainment;
            Subject[2] = Subjects.Athletics;
            Subject[3] = Subjects.Science;
        }

        /// <summary>
        /// Duplicates are not checked, so the same subject can fill more than one slot.
        /// </summary>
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
        /// <summary>
        /// PhysiqueType and FaceShape values, plus one, choose the Body_, Clothes_ and Face_
        /// texture numbers in Participant.
        /// </summary>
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

        /// <summary>
        /// HairColor, EyeColor and SkinColor are used as indexes into Participant's colour tables,
        /// so their order must match those tables.
        /// </summary>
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

        /// <summary>
        /// Defaults to the first member of each enum: small, thin, black hair, brown eyes, light
        /// skin.
        /// </summary>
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
