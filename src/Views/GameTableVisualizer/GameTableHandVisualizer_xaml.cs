/*
 * Builds the animation that deals one card: a card sprite is shown, turned a half turn and slid
 * onto one of ten player seat views. Near the end it is hidden, put back at zero translation, and
 * the seat is asked to show the dealt card. A switch on the seat number picks the matching
 * DealCards sprite and Player view, and each branch adds the same child animations to a new parent
 * Animation. The parent is returned without being started, so the caller sets its length and
 * commits it; child timings are fractions of that length. If building it throws, the error is
 * logged and null is returned.
 */
#pragma warning disable

using System;
using Xamarin.Forms;

namespace BriteNo.Views.GameTableVisualizer
{
    /// <summary>
    /// The Game table hand visualizer.
    /// </summary>
    public partial class GameTableHandVisualizer
    {
        /// <summary>
        /// Returns a composite Animation that deals card CardNo into slot cardPos of seat num. num
        /// runs from 1 to 10, and any other value falls back to seat 1. Start translations are read
        /// from the sprite when this method runs, not when playback begins, so the sprite should
        /// already sit at its resting offset when this is called. Nothing moves until the caller
        /// commits the result.
        /// </summary>
        public Xamarin.Forms.Animation GetAnimationObjectNew(int delayCount, int num, int cardPos, int CardNo)
        {
            // Only the building of the animation is guarded here. The step callbacks run later,
            // during playback, so exceptions they throw are not caught by this block.
            try
            {
                // Parent with no step of its own. Its children sit on a 0-to-1 timeline that
                // scales to whatever length the caller commits with.
                Xamarin.Forms.Animation root = new Xamarin.Forms.Animation();
                // The branches differ only in which DealCards sprite and Player view they use and
                // in the handle prefix. A change to one branch has to be copied into all eleven to
                // keep the seats behaving alike.
                switch (num)
                {
                    // The first 1% of the timeline makes the sprite visible. The callback ignores
                    // its progress value and sets Opacity to 1 on each step; with a 1000 ms commit
                    // this covers the first 10 ms.
                    case 1: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards1.Opacity = 1; }));
                        // Half turn counterclockwise over the rest of the timeline. The start is
                        // fixed at 0, so a sprite left at -180 by an earlier deal jumps back to 0
                        // when this child begins, rather than turning further.
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        // Moves from the sprite's TranslationX, captured now, to the seat view's
                        // TranslationX, slowing toward the end because of SinOut. Example: sprite
                        // at 0 and Player1 at 240 gives X = 0 at 1% of the timeline and 240 at
                        // 100%, covering most of the distance early.
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationX = v; }, this.DealCards1.TranslationX, Player1.TranslationX, Xamarin.Forms.Easing.SinOut));
                        // Same for the vertical axis, also captured now. X and Y share window and
                        // easing, so both advance by the same fraction on each frame and the card
                        // travels in a straight line.
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationY = v; }, this.DealCards1.TranslationY, Player1.TranslationY, Xamarin.Forms.Easing.SinOut));
                        // Concurrent step callback active only over the last 10% of the timeline
                        // (0.9 to 1.0), with its progress mapped from 0 to 1 inside that window.
                        // Because it is a step callback rather than a completion handler, its body
                        // can run on more than one frame in that window.
                        root.WithConcurrent(async (obj) =>
                        {
                            // Three 1 ms animations hide the sprite and set its translation back
                            // to 0, ready for the next deal; rotation is left as it is. Handles
                            // join the seat and cardPos, e.g. cardPos 2 gives DEALOPACITY12,
                            // DEAL1X2 and DEAL1Y2. Starting an animation with a handle already
                            // running on the same element aborts the earlier one.
                            this.DealCards1.Animate("DEALOPACITY1" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards1.Animate("DEAL1X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards1.Animate("DEAL1Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationY = 0; }, 0, 1), 1, 1);
                            // Asks the seat view to show CardNo in slot cardPos. The await only
                            // holds the rest of this lambda: the lambda is an async callback
                            // nobody awaits, so the parent animation keeps running.
                            await this.Player1.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        // Returned uncommitted; the caller starts it.
                        return root;
                    // Seat 2 repeats the seat 1 steps on DealCards2 and Player2, with handles
                    // prefixed DEALOPACITY2, DEAL2X and DEAL2Y.
                    case 2: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards2.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards2.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards2.TranslationX = v; }, this.DealCards2.TranslationX, Player2.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards2.TranslationY = v; }, this.DealCards2.TranslationY, Player2.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            // For cardPos 3 this branch's handles are DEALOPACITY23, DEAL2X3 and
                            // DEAL2Y3.
                            this.DealCards2.Animate("DEALOPACITY2" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards2.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards2.Animate("DEAL2X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards2.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards2.Animate("DEAL2Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards2.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player2.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 3 uses DealCards3 and Player3, with the same timeline: show at 0 to
                    // 0.01, move and turn from 0.01 to 1.0, reset and reveal from 0.9.
                    case 3: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards3.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards3.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards3.TranslationX = v; }, this.DealCards3.TranslationX, Player3.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards3.TranslationY = v; }, this.DealCards3.TranslationY, Player3.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards3.Animate("DEALOPACITY3" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards3.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards3.Animate("DEAL3X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards3.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards3.Animate("DEAL3Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards3.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player3.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 4 uses DealCards4 and Player4. The target offsets are read from Player4
                    // now, so moving that view after this call does not change where the card
                    // lands.
                    case 4: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards4.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards4.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards4.TranslationX = v; }, this.DealCards4.TranslationX, Player4.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards4.TranslationY = v; }, this.DealCards4.TranslationY, Player4.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards4.Animate("DEALOPACITY4" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards4.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards4.Animate("DEAL4X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards4.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards4.Animate("DEAL4Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards4.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player4.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 5 uses DealCards5 and Player5 in the same pattern.
                    case 5: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards5.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards5.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards5.TranslationX = v; }, this.DealCards5.TranslationX, Player5.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards5.TranslationY = v; }, this.DealCards5.TranslationY, Player5.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards5.Animate("DEALOPACITY5" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards5.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards5.Animate("DEAL5X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards5.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards5.Animate("DEAL5Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards5.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player5.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 6 uses DealCards6 and Player6 in the same pattern.
                    case 6: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards6.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards6.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards6.TranslationX = v; }, this.DealCards6.TranslationX, Player6.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards6.TranslationY = v; }, this.DealCards6.TranslationY, Player6.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards6.Animate("DEALOPACITY6" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards6.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards6.Animate("DEAL6X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards6.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards6.Animate("DEAL6Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards6.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player6.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 7 uses DealCards7 and Player7 in the same pattern.
                    case 7: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards7.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards7.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards7.TranslationX = v; }, this.DealCards7.TranslationX, Player7.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards7.TranslationY = v; }, this.DealCards7.TranslationY, Player7.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards7.Animate("DEALOPACITY7" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards7.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards7.Animate("DEAL7X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards7.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards7.Animate("DEAL7Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards7.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player7.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 8 uses DealCards8 and Player8 in the same pattern.
                    case 8: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards8.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards8.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards8.TranslationX = v; }, this.DealCards8.TranslationX, Player8.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards8.TranslationY = v; }, this.DealCards8.TranslationY, Player8.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards8.Animate("DEALOPACITY8" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards8.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards8.Animate("DEAL8X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards8.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards8.Animate("DEAL8Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards8.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player8.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 9 uses DealCards9 and Player9 in the same pattern.
                    case 9: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards9.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards9.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards9.TranslationX = v; }, this.DealCards9.TranslationX, Player9.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards9.TranslationY = v; }, this.DealCards9.TranslationY, Player9.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards9.Animate("DEALOPACITY9" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards9.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards9.Animate("DEAL9X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards9.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards9.Animate("DEAL9Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards9.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player9.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Seat 10 uses DealCards10 and Player10. Its prefix has two digits, so cardPos
                    // 5 gives DEALOPACITY105, DEAL10X5 and DEAL10Y5.
                    case 10: root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards10.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards10.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards10.TranslationX = v; }, this.DealCards10.TranslationX, Player10.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards10.TranslationY = v; }, this.DealCards10.TranslationY, Player10.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            this.DealCards10.Animate("DEALOPACITY10" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards10.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards10.Animate("DEAL10X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards10.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards10.Animate("DEAL10Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards10.TranslationY = 0; }, 0, 1), 1, 1);
                            await this.Player10.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root;
                    // Any num outside 1 to 10, including 0 or negative values, reuses seat 1's
                    // sprite and view. Its prefix is 11 instead of 1, so for cardPos 2 the handle
                    // is DEALOPACITY112 rather than DEALOPACITY12.
                    default: {
                        root.Add(0, 0.01, new Xamarin.Forms.Animation(v => { this.DealCards1.Opacity = 1; }));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.Rotation = v; }, 0, -180, Xamarin.Forms.Easing.Linear));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationX = v; }, this.DealCards1.TranslationX, Player1.TranslationX, Xamarin.Forms.Easing.SinOut));
                        root.Add(0.01, 1.0, new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationY = v; }, this.DealCards1.TranslationY, Player1.TranslationY, Xamarin.Forms.Easing.SinOut));
                        root.WithConcurrent(async (obj) =>
                        {
                            // These resets act on DealCards1 just as case 1 does, and only the
                            // handle names set them apart.
                            this.DealCards1.Animate("DEALOPACITY11" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.Opacity = 0; }, 0, 1), 1, 1);
                            this.DealCards1.Animate("DEAL11X" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationX = 0; }, 0, 1), 1, 1);
                            this.DealCards1.Animate("DEAL11Y" + cardPos.ToString(), new Xamarin.Forms.Animation(v => { this.DealCards1.TranslationY = 0; }, 0, 1), 1, 1);
                            // The card is revealed on Player1, so an out-of-range num still shows
                            // the card at seat 1.
                            await this.Player1.ShowPlayerCard(cardPos, CardNo);
                        }, 0, 1.0, null, 0.9, 1.0);
                        return root; }
                }
            }
            catch (Exception ex)
            {
                // Logs the message together with the stack trace to the app's trace log.
                BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTableHandVisualizer - GetAnimationObject " + ex.Message.ToString() + ex.StackTrace);
                // Callers get null instead of an exception and must check for it before
                // committing.
                return null;
            }
        }
    }
}
