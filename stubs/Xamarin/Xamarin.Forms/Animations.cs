// Stand-in for Xamarin.Forms (nothing is drawn): animations - each one completes at once with its final values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Only three curves here, and no Ease(double). XF's Easing also has SinIn, BounceOut, SpringIn
    /// and others.
    /// </summary>
    public class Easing
    {
        public static readonly Easing Linear = new Easing(x => x);
        public static readonly Easing CubicIn = new Easing(x => x * x * x);
        public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1.0, 3.0) + 1.0);

        readonly Func<double, double> easingFunc;

        public Easing(Func<double, double> easingFunc)
        {
            this.easingFunc = easingFunc ?? throw new ArgumentNullException(nameof(easingFunc));
        }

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

    // Commit runs each animation to its end at once: none is left running to abort.
    public static class AnimationExtensions
    {
        public static bool AbortAnimation(this IAnimatable self, string handle)
        {
            return false;
        }
    }

    // The animations of a view: each sets the final value at once and completes (false: not cancelled).
    public static class ViewExtensions
    {
        static readonly Task<bool> Completed = Task.FromResult(false);

        /// <summary>
        /// Only ScaleTo exists here; XF also has FadeTo, TranslateTo, RotateTo and more.
        /// </summary>
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            view.Scale = scale;
            return Completed;
        }
    }
}
