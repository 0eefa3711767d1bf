// Stand-in for Xamarin.Forms (nothing is drawn): animations - each one completes at once with its final values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Easing
    {
        public static readonly Easing Linear = new Easing(x => x);
        public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI * 0.5));
        public static readonly Easing SinIn = new Easing(x => 1.0 - Math.Cos(x * Math.PI * 0.5));
        public static readonly Easing SinInOut = new Easing(x => -Math.Cos(Math.PI * x) / 2.0 + 0.5);
        public static readonly Easing CubicIn = new Easing(x => x * x * x);
        public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1.0, 3.0) + 1.0);
        public static readonly Easing CubicInOut = new Easing(x => x < 0.5 ? Math.Pow(x * 2.0, 3.0) / 2.0 : (Math.Pow((x - 1) * 2.0, 3.0) + 2.0) / 2.0);
        public static readonly Easing BounceOut = new Easing(x => 1 - Math.Abs(Math.Cos(x * 4.5 * Math.PI)) * (1 - x));
        public static readonly Easing BounceIn = new Easing(x => Math.Abs(Math.Cos((1 - x) * 4.5 * Math.PI)) * x);
        public static readonly Easing SpringIn = new Easing(x => x * x * ((1.70158 + 1) * x - 1.70158));
        public static readonly Easing SpringOut = new Easing(x => (x - 1) * (x - 1) * ((1.70158 + 1) * (x - 1) + 1.70158) + 1);

        readonly Func<double, double> easingFunc;

        public Easing(Func<double, double> easingFunc)
        {
            this.easingFunc = easingFunc ?? throw new ArgumentNullException(nameof(easingFunc));
        }

        public double Ease(double v) => easingFunc(v);

        public static implicit operator Easing(Func<double, double> func) => new Easing(func);
    }

    // Nothing is drawn, so an animation jumps to its end: each step gets its final value, then the finished callbacks run.
    // A repeat callback is not asked: the animation does not loop.
    public class Animation : IEnumerable
    {
        readonly List<Animation> children = new List<Animation>();
        readonly Action<double> step;
        readonly double end;
        readonly Action finished;

        public Animation()
        {
        }

        public Animation(Action<double> callback, double start = 0, double end = 1, Easing easing = null, Action finished = null)
        {
            step = callback ?? throw new ArgumentNullException(nameof(callback));
            this.end = end;
            this.finished = finished;
        }

        public void Add(double beginAt, double finishAt, Animation animation)
        {
            Insert(beginAt, finishAt, animation);
        }

        public Animation Insert(double beginAt, double finishAt, Animation animation)
        {
            if (beginAt < 0 || beginAt > 1) throw new ArgumentOutOfRangeException(nameof(beginAt));
            if (finishAt < 0 || finishAt > 1) throw new ArgumentOutOfRangeException(nameof(finishAt));
            if (finishAt <= beginAt) throw new ArgumentException("finishAt must be greater than beginAt");
            children.Add(animation);
            return this;
        }

        public Animation WithConcurrent(Animation animation, double beginAt = 0, double finishAt = 1)
        {
            return Insert(beginAt, finishAt, animation);
        }

        public void Commit(IAnimatable owner, string name, uint rate = 16, uint length = 250, Easing easing = null,
            Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            owner.BatchBegin();
            RunToEnd();
            owner.BatchCommit();
            finished?.Invoke(1.0, false);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        void RunToEnd()
        {
            step?.Invoke(end);
            foreach (Animation child in children) child.RunToEnd();
            finished?.Invoke();
        }
    }

    // The animations of a view: each sets the final value at once and completes (false: not cancelled).
    public static class ViewExtensions
    {
        static readonly Task<bool> Completed = Task.FromResult(false);

        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Completed;
        }

        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            view.Scale = scale;
            return Completed;
        }

        public static Task<bool> RelScaleTo(this VisualElement view, double dscale, uint length = 250, Easing easing = null)
        {
            view.Scale += dscale;
            return Completed;
        }

        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            view.Rotation = rotation;
            return Completed;
        }

        public static Task<bool> RelRotateTo(this VisualElement view, double drotation, uint length = 250, Easing easing = null)
        {
            view.Rotation += drotation;
            return Completed;
        }

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            view.TranslationX = x;
            view.TranslationY = y;
            return Completed;
        }

        public static void CancelAnimations(this VisualElement view)
        {
        }
    }
}
