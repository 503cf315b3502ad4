/*
 * Builds a grid of avatar buttons and animates it in. PlayBuildingAnimations runs PrepareList at
 * once, then waits buildingDelay in real time. PrepareList makes one button per local avatar, plus
 * a leading Facebook avatar button when one is available, and stores them row by row in cells. It
 * then starts a ripple of build animations from the current avatar's cell, or from the top-left
 * cell if none matches, and scrolls the parent ScrollRect to that row.
 */
using System.Collections;
using System.Collections.Generic;
using H.Common;
using H.Internal.Animations;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(GridLayoutGroup))]
    public class AvatarListBuilder : AnimatedListBuilder
    {
        [SerializeField] private GameObject avatarButtonPrefab;
        /// <summary>
        /// Buttons indexed as [row][column], mirroring the grid layout; a cell becomes null once
        /// its build animation has played.
        /// </summary>
        private List<List<GameObject>> cells;

        protected override IEnumerator PlayBuildingAnimations()
        {
            PrepareList();
            yield return new WaitForSecondsRealtime(buildingDelay);
        }

        private void PrepareList()
        {
            string currentAvatarUrl = HInternal.Avatars.GetCurrentAvatarUrl();
            bool isBuildIn;
            // The build-in flag is unused; every button is given the current avatar's sprite.
            Sprite currentAvatarSprite = HInternal.Avatars.GetSprite(currentAvatarUrl, out isBuildIn, true);

            GridLayoutGroup gridLayout = GetComponent<GridLayoutGroup>();
            // constraintCount is taken as the number of buttons per row: with 4 per row and 10
            // buttons, cells holds rows of 4, 4 and 2.
            int cellsPerRow = gridLayout.constraintCount;
            cells = new List<List<GameObject>>();
            cells.Add(new List<GameObject>());
            int currentRow = 0;
            int count = HInternal.Avatars.GetAvatarsCount();
            int buildPlayAnimationFromRow = 0;
            int buildPlayAnimationFromCol = 0;
            bool isCurrentAvatarReached = false;

            // Starting at -1 adds one extra first button for the Facebook avatar; local avatars
            // use their index as their URL, so index 3 becomes "3".
            for (int i = HasDownloadedFacebookAvatar() ? -1 : 0; i < count; i++)
            {
                if (cells[currentRow].Count >= cellsPerRow)
                {
                    cells.Add(new List<GameObject>());
                    currentRow++;
                }

                GameObject button = Instantiate(avatarButtonPrefab, transform);
                AvatarButton avatarButton = button.GetComponent<AvatarButton>();

                string avatarUrl = i == -1
                    ? HInternal.Avatars.GetCurrentFacebookAvatarUrl()
                    : i.ToString("0");

                avatarButton.Prepare(avatarUrl, currentAvatarSprite);

                cells[currentRow].Add(button);
                // A button whose URL equals the current avatar's URL starts the ripple from its
                // own cell and sets the row to scroll to.
                if (avatarUrl == currentAvatarUrl)
                {
                    buildPlayAnimationFromRow = currentRow;
                    buildPlayAnimationFromCol = cells[currentRow].Count - 1;
                    StartCoroutine(PlayCellBuildAnimation(buildingDelay,
                        currentRow, buildPlayAnimationFromCol));
                    isCurrentAvatarReached = true;
                }
            }

            // With no match, the ripple starts from the top-left cell and the scroll target stays
            // row 0.
            if (!isCurrentAvatarReached)
            {
                StartCoroutine(PlayCellBuildAnimation(buildingDelay, 0, 0));
            }

            // The last row index is passed as maxRows; it is 0 for a single-row grid.
            StartCoroutine(SetPositionToCurrentAvatar(buildPlayAnimationFromRow, currentRow, 0.5f));
        }

        private bool HasDownloadedFacebookAvatar()
        {
            return HCommon.Social.IsFBLoggedIn()
                   && !string.IsNullOrEmpty(HInternal.Avatars.GetCurrentFacebookAvatarUrl());
        }

        private IEnumerator SetPositionToCurrentAvatar(int rowId, int maxRows, float time)
        {
            ScrollRect scrollRect = this.GetComponentInParent<ScrollRect>();
            float currentTime = 0;
            
            // The position is reapplied every frame for time seconds of unscaled time, so this
            // also runs while Time.timeScale is 0.
            while(currentTime <= time)
            {
                // Row 0 maps to 1 (top); the last row maps to 0 (bottom). A single row stays at the
                // top.
                scrollRect.verticalNormalizedPosition = 1 - (float)rowId / Mathf.Max(maxRows, 1);
                yield return null;
                currentTime += Time.unscaledDeltaTime;
            }
            
        }

        private IEnumerator PlayCellBuildAnimation(float delay, int rowId, int colId)
        {
            yield return new WaitForSecondsRealtime(delay);
            // Neighbour requests can fall outside the grid, for example from column 3 of a full
            // row down to a last row of 2 buttons; those end without animating.
            if (cells.Count <= rowId || cells[rowId].Count <= colId)
            {
                yield break;
            }
            GameObject buttonObject = cells[rowId][colId];
            // A null cell has already animated, which stops the ripple from playing a cell twice
            // or bouncing back and forth.
            if (buttonObject == null)
            {
                yield break;
            }

            Animator animator = buttonObject.GetComponent<Animator>();
            animator.SetTrigger(triggerName);
            // Each existing neighbour is animated singleElementAnimationDelay later, so a cell d
            // steps from the start plays about d delays after the first one.
            if (rowId > 0)
            {
                StartCoroutine(PlayCellBuildAnimation(singleElementAnimationDelay,
                    rowId - 1, colId));
            }

            if (rowId < cells.Count - 1)
            {
                StartCoroutine(PlayCellBuildAnimation(singleElementAnimationDelay,
                    rowId + 1, colId));
            }

            if (colId > 0)
            {
                StartCoroutine(PlayCellBuildAnimation(singleElementAnimationDelay,
                    rowId, colId - 1));
            }

            if (colId < cells[rowId].Count - 1)
            {
                StartCoroutine(PlayCellBuildAnimation(singleElementAnimationDelay,
                    rowId, colId + 1));
            }

            cells[rowId][colId] = null;
        }
    }
}
