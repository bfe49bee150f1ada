/*
 * Starts tweens on a GameObject and turns them into Futures that resolve when the tween finishes
 * or is cancelled. The overloads that take a ref TweenBase cancel the tween the caller last stored
 * before they store and start the new one, so each holder runs at most one of them at a time.
 */
using DraneTro.Async;
using DraneTro.Tweening;
using UnityEngine;

namespace Assets.game.views
{
    public static class GameObjectExtensions
    {
        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, TweenStartMode startMode = TweenStartMode.Kill)
        {
            var sequence = Tween.sequence(tween);

            var completer = new Completer();

            // Completing on cancel as well as on finish means an awaiting caller always resumes,
            // but it cannot tell the two outcomes apart.
            sequence.externComplete = () => completer.Complete();
            sequence.externCancel = () => completer.Complete();

            go.StartTween(sequence, startMode);

            return completer.future;
        }

        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, ref TweenBase currentTween, TweenStartMode startMode = TweenStartMode.Kill)
        {
            if (currentTween != null)
            {
                // The previous tween is cancelled before the reference is overwritten; after that
                // there is no handle left to stop it.
                currentTween.Cancel();
            }

            var sequence = Tween.sequence(tween);

            // The caller's reference holds the sequence wrapper and not the tween that was passed
            // in, so a later Cancel acts on the wrapper.
            currentTween = sequence;

            var completer = new Completer();

            sequence.externComplete = () => completer.Complete();
            sequence.externCancel = () => completer.Complete();

            go.StartTween(sequence, startMode);

            return completer.future;
        }

        /// <summary>
        /// This is the same replace-and-cancel pattern without a Future. Here the passed tween
        /// itself is stored and started.
        /// </summary>
        public static void StartTween(this GameObject go, TweenBase tween, ref TweenBase currentTween, TweenStartMode startMode = TweenStartMode.Kill)
        {
            if (currentTween != null)
            {
                currentTween.Cancel();
            }

            currentTween = tween;

            go.StartTween(tween, startMode);
        }
    }
}
