/*
 * Gameplay overlay contract that is created with a font, can be shown or hidden, and keeps a long
 * score.
 */
using H.Framework;
using UnityEngine;

namespace H.Common
{
    public interface IGameplayInterface
    {
        void Create(Font font);
        Font GetGameFont();
        void Show();
        void Hide();
        void UpdateScore(long score);
        long GetScore();
    }
}
