using System;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;

namespace GameFrame
{
    /// <summary>
    /// One point of a path: the value to reach, the percent of the whole path spent reaching it
    /// from the previous point, and how much of the way away from it is eased (0 to 100).
    /// </summary>
    public class GuidedPoint
    {
        public float Value;
        public float Time;
        public float Ease;
        public float Slope;

        public GuidedPoint(float value, float time, float ease, float slope)
        {
            Value = value;
            Time = time;
            Ease = ease;
            Slope = slope;
        }
    }

    public static class Tool
    {
        public static class KnownColors { }

        static Random RandomGenerator = new Random();

        /// <summary>
        /// The fraction of a value, truncated: .5 of 255 is 127.
        /// </summary>
        public static int OfPercent_Int(float fraction, float value)
        {
            return (int)(fraction * value);
        }

        public static float GetPercent(float part, float whole)
        {
            return part / whole;
        }

        /// <summary>
        /// Goes from start to end as current goes from 0 to total, and is exactly end at total.
        /// </summary>
        public static float TweenValues(float start, float end, float current, float total)
        {
            if (current == total)
            {
                return end;
            }
            return start + (end - start) * (current / total);
        }

        public static float GetMilliseconds(TimeSpan time)
        {
            return (float)time.TotalMilliseconds;
        }

        public static float FindDifference(float a, float b)
        {
            return Math.Abs(a - b);
        }

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static int Get_RandomNum(int min, int max)
        {
            return RandomGenerator.Next(min, max + 1);
        }

        /// <summary>
        /// A number from min to max, both included, that is none of the excluded ones; when every
        /// number is excluded any of them is given.
        /// </summary>
        public static int Get_NonRepeatedNum(int min, int max, params int[] excluded)
        {
            int[] allowed = Array.FindAll(Get_Range(min, max), n => Array.IndexOf(excluded, n) < 0);
            if (allowed.Length == 0)
            {
                return Get_RandomNum(min, max);
            }
            return allowed[RandomGenerator.Next(allowed.Length)];
        }

        static int[] Get_Range(int min, int max)
        {
            int[] range = new int[Math.Max(0, max - min + 1)];
            for (int i = 0; i < range.Length; i++)
            {
                range[i] = min + i;
            }
            return range;
        }

        /// <summary>
        /// The value at percent (0 to 1) of the way along the points. Between two points the value
        /// moves from one to the next, eased by the first point's Ease; past the last point it
        /// holds the last value.
        /// </summary>
        public static float Path(float percent, GuidedPoint[] points)
        {
            float time = percent * 100f;
            float reached = points[0].Time;
            if (time <= reached)
            {
                return points[0].Value;
            }
            for (int i = 1; i < points.Length; i++)
            {
                if (time < reached + points[i].Time)
                {
                    float step = (time - reached) / points[i].Time;
                    float smooth = step * step * (3f - 2f * step);
                    step += (smooth - step) * points[i - 1].Ease / 100f;
                    return points[i - 1].Value + (points[i].Value - points[i - 1].Value) * step;
                }
                reached += points[i].Time;
            }
            return points[points.Length - 1].Value;
        }

        /// <summary>
        /// Queues the scene's removal; it leaves the manager after the manager's next Update.
        /// </summary>
        public static void Dispose(Scene scene)
        {
            scene.Remove_From_Manager(scene.Scene_Manager);
        }

        /// <summary>
        /// Takes everything out of the camera, so it can be filled again.
        /// </summary>
        public static void Dispose(Camera camera)
        {
            foreach (Layer layer in camera.Layers.ToArray())
            {
                layer.Remove_From_Camera(camera);
            }
            foreach (Frame frame in camera.Frames.ToArray())
            {
                frame.Remove_From_Camera(camera);
            }
            foreach (Image image in camera.Images.ToArray())
            {
                image.Remove_From_Camera(camera);
            }
            camera.Texts.Clear();
            camera.Sounds.Clear();
        }
    }
}
