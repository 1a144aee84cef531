/*
 * Voices the show's host through two voice boxes, one male and one female, which take turns.
 * SpokeLast marks the box that spoke or was picked last. Say_Next and Say_Next_Specific always
 * speak with the other box, move SpokeLast to it and record its line number. Is_Talking and
 * Is_NotTalking read the state of SpokeLast's line, so calling Set_Random_SpokeLast before a Say
 * makes the opposite of its random pick speak next.
 */
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Objects
{
    public class HostCue
    {
        private VoiceBox Male;
        private VoiceBox Female;
        /// <summary>
        /// SpokeLast starts as Male, so the first Say without a random pick uses the female host.
        /// </summary>
        public VoiceBox SpokeLast;
        private int LastLineUsed;

        public HostCue(Scene scene)
        {
            Male = new VoiceBox(scene, @"MaleHost/");
            Female = new VoiceBox(scene, @"FemaleHost/");
            SpokeLast = Male;
        }

        /// <summary>
        /// A paused line is neither Playing nor Stopped, so for it both this and Is_NotTalking
        /// return false.
        /// </summary>
        public bool Is_Talking()
        {
            if (SpokeLast.Line.State == Microsoft.Xna.Framework.Audio.SoundState.Playing)
            {
                return true;
            }

            return false;
        }

        public bool Is_NotTalking()
        {
            if (SpokeLast.Line.State == Microsoft.Xna.Framework.Audio.SoundState.Stopped)
            {
                return true;
            }

            return false;
        }

        public void Set_Random_SpokeLast()
        {
            // A result of 1 picks Male and any other value picks Female.
            int hostnum = Tool.Get_RandomNum(1, 2);

            if (hostnum == 1)
            {
                SpokeLast = Male;
            }
            else
            {
                SpokeLast = Female;
            }
        }

        public int Get_LastLineUsed()
        {
            return LastLineUsed;
        }

        /// <summary>
        /// Copies the last spoken line number into both boxes' Previous_LineNum, so the two hosts
        /// hold the same value.
        /// </summary>
        public void Set_LastLineUsed_TheSame()
        {
            Male.Previous_LineNum = LastLineUsed;
            Female.Previous_LineNum = LastLineUsed;
        }

        public void Say_Next(Scene scene, float volume, HostScript.Line line)
        {
            if (SpokeLast == Female)
            {
                Male.Say(scene, volume, line);
                SpokeLast = Male;
                // LastLineUsed is read after Say, so it holds the number that Say left in
                // Previous_LineNum.
                LastLineUsed = Male.Previous_LineNum;
            }
            else
            {
                Female.Say(scene, volume, line);
                SpokeLast = Female;
                LastLineUsed = Female.Previous_LineNum;
            }
        }

        public void Say_Next_Specific(Scene scene, float volume, HostScript.Line line, int num)
        {
            if (SpokeLast == Female)
            {
                Male.Say_Specific(scene, volume, line, num);
                SpokeLast = Male;
                LastLineUsed = Male.Previous_LineNum;
            }
            else
            {
                Female.Say_Specific(scene, volume, line, num);
                SpokeLast = Female;
                LastLineUsed = Female.Previous_LineNum;
            }
        }
    }
}
