using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using GameFrame;

namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Plays one voice line at a time for a speaker. It loads the recording for a script line,
    /// replaces the current sound instance, and remembers the take number across every Say and
    /// Say_Specific call for both host and participant lines.
    /// </summary>
    public class VoiceBox
    {
        internal SoundEffect Sound;
        internal SoundEffectInstance Line;
        /// <summary>
        /// Shared by host and participant lines and by both Say_Specific overloads, so the last
        /// take of any kind is what the next random pick is compared against.
        /// </summary>
        internal int Previous_LineNum;
        /// <summary>
        /// Joined directly to the line tag with no separator, so it needs a trailing slash, e.g.
        /// "MaleHost/" gives "Game/Audio/Voices/MaleHost/MainChitChat/MainChitChat_2".
        /// </summary>
        internal string Path;
        internal string Type;
        /// <summary>
        /// Applied only to participant lines; the float default of 0 leaves pitch unchanged.
        /// </summary>
        internal float Pitch;
        internal HostScript Host_Script = new HostScript();
        internal ParticipantScript Participant_Script = new ParticipantScript();

        public VoiceBox(Scene scene, string voice_path)
        {
            Path = voice_path;
            // Playing and then stopping a placeholder clip means Line is never null, so Is_Talking
            // and the Stop at the start of Say work before the first real line is spoken.
            Sound = scene.Load_Sound("Game/Audio/Voices/MaleHost/MainChitChat/MainChitChat_1");
            Line = Sound.Play(1f);
            Line.Stop();
        }

        /// <summary>
        /// Path is left null; C# concatenation treats null as an empty string, so lines load from
        /// directly under "Game/Audio/Voices/".
        /// </summary>
        public VoiceBox(Scene scene)
        {
            Sound = scene.Load_Sound("Game/Audio/Voices/MaleHost/MainChitChat/MainChitChat_1");
            Line = Sound.Play(1f);
            Line.Stop();
        }

        public void Set_VoicePath(string voice_path)
        {
            Path = voice_path;
        }

        public bool Is_Talking()
        {
            if(Line.State == SoundState.Playing)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Not the negation of Is_Talking: a Paused instance makes both methods return false.
        /// </summary>
        public bool Is_NotTalking()
        {
            if (Line.State == SoundState.Stopped)
            {
                return true;
            }

            return false;
        }

        public void Say(Scene scene, float voice_volume, HostScript.Line line)
        {
            Line.Stop();
            Host_Script.Set_Line(line);
            int line_num = 0;

            // Lines with more than one take use Get_NonRepeatedNum with the previous take number;
            // single-take lines use the random range 1 to 1.
            if(HostScript.LineCount[(int)line] > 1)
            {
                line_num = Tool.Get_NonRepeatedNum(1, HostScript.LineCount[(int)line], Previous_LineNum);
            }
            else
            {
                line_num = Tool.Get_RandomNum(1, HostScript.LineCount[(int)line]);
            }

            string tag = line.ToString() + "/" + line.ToString() + "_" + line_num;
            Sound = scene.Load_Sound("Game/Audio/Voices/" + Path + tag);
            Previous_LineNum = line_num;
            // Replaces the instance; the previous one was already stopped at the top of the
            // method.
            Line = Sound.Play(voice_volume);
        }

        public void Say(Scene scene, float voice_volume, ParticipantScript.Line line)
        {
            Line.Stop();
            Participant_Script.Set_Line(line);

            int line_num = 0;

            if (ParticipantScript.LineCount[(int)line] > 1)
            {
                line_num = Tool.Get_NonRepeatedNum(1, ParticipantScript.LineCount[(int)line], Previous_LineNum);
            }
            else
            {
                line_num = Tool.Get_RandomNum(1, ParticipantScript.LineCount[(int)line]);
            }

            string tag = line.ToString() + "/" + line.ToString() + "_" + line_num;
            Sound = scene.Load_Sound("Game/Audio/Voices/" + Path + tag);
            Previous_LineNum = line_num;
            Line = Sound.Play(voice_volume);
            // Set after Play, so the pitch applies to a line that has already started.
            Line.Pitch = Pitch;
        }

        /// <summary>
        /// Plays the given take without checking it against LineCount. It still updates
        /// Previous_LineNum, which affects the next random pick.
        /// </summary>
        public void Say_Specific(Scene scene, float voice_volume, HostScript.Line line, int num)
        {
            Line.Stop();
            Host_Script.Set_Line(line);
            
            string tag = line.ToString() + "/" + line.ToString() + "_" + num;
            Sound = scene.Load_Sound("Game/Audio/Voices/" + Path + tag);
            Previous_LineNum = num;
            Line = Sound.Play(voice_volume);
        }

        public void Say_Specific(Scene scene, float voice_volume, ParticipantScript.Line line, int num)
        {
            Line.Stop();
            Participant_Script.Set_Line(line);

            string tag = line.ToString() + "/" + line.ToString() + "_" + num;
            Sound = scene.Load_Sound("Game/Audio/Voices/" + Path + tag);
            Previous_LineNum = num;
            Line = Sound.Play(voice_volume);
            Line.Pitch = Pitch;
        }
    }
}
