/*
 * Gives windows a scale animation with DOTween: content grows to scale 1 in 0.35s on open and
 * shrinks to 0 in 0.25s on close. onComplete runs only after the tween finishes.
 */
using UnityEngine;
using Talmenix.Uno;
using DG.Tweening;
using System;
using Talmenix.Product;

namespace Talmenix.Product
{
    public class ProductBasicWindow : UnoWindow
    {
        public Transform windowContent;

        protected override void PlayOpenAnimation ( Action onComplete )
        {
            windowContent.DOScale(1, 0.35f).OnComplete(() =>
            {
                onComplete();
            });
        }

        protected override void PlayCloseAnimation ( Action onComplete )
        {
            // Stops any running open tween so it does not fight the closing scale.
            windowContent.DOKill();
            windowContent.DOScale(0, 0.25f).OnComplete(() =>
            {
                onComplete();
            });

        }
        
    }
}
