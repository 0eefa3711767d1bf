/*
 * Plays a quick press effect on a button: it scales to 0.95 over 50 ms, then back to 1 over 50 ms.
 */
using System;
using Xamarin.Forms;

namespace DranoLia.Triggers
{
    class ExpandButtonTriggerAction : TriggerAction<Xamarin.Forms.Button>
    {
        protected override async void Invoke(Xamarin.Forms.Button button)
        {
            await button.ScaleTo(0.95, 50, Easing.CubicOut);
            await button.ScaleTo(1, 50, Easing.CubicIn);
        }
    }
}
