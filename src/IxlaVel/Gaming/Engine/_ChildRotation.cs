/*
 * Drives one item of a rotating menu whose parent carries a SuperRidesMenu. Start registers the
 * item's redraw and reset callbacks with GameEngine and copies the parent's slot positions,
 * rotation steps and sizing settings. The item counts as selected when its position, rounded to
 * one decimal, matches the active slot. In that state a tap, or for PitPoint a resting touch,
 * posts Action. A tap on an item in any other slot instead asks the parent to rotate by that
 * slot's degree step. Each redraw updates the texture, scale, title and clickable rect.
 */
using UnityEngine;
using System.Collections;
using System;
namespace IxlaVel.Gaming.Engine
{
    public abstract class _ChildRotation : MonoBehaviour
    {
        #region Members (Private)

        Camera camGUI;
        Rect rectButton;
        TextMesh titleText;
        private string textureName;
        private Texture textureRegular;
        private Texture textureSelected;
        /// <summary>
        /// Amount subtracted from the selected scale in ScaleMenuItem.
        /// </summary>
        float scallFactor;
        SuperRidesMenu parentData;
        Vector3[] touchPositions;

        #region Shared Parameter with SuperRidesMenu

        int activeTouchPoistion;
        int[] degreeSteps;
        bool isDistBaseSize;

        #endregion
        #region To Check Status Variables

        /// <summary>
        /// Distance from the active slot to the next slot; it is the full range for distance-based
        /// sizing.
        /// </summary>
        float distOfTPosition;
        float curDistOfTPosition;
        
        #endregion

        #endregion
        #region Member (Private)

        /// <summary>
        /// True while the item is away from the active slot, so the selection sound plays once on
        /// each arrival.
        /// </summary>
        private bool isPlaySound = true;
        #endregion

        #region Members (Public)

        public string MenuName = string.Empty;
        public string OptionName = string.Empty;
        public string ImageName = string.Empty;
        public bool IsSendData;
        public string Action = string.Empty;
        public string InnerText = string.Empty;
        public MenuExecutation ExecutaionType;
        public Font MenuFont;
        #endregion

        #region Methods (MonoBehaviour)

        protected virtual void Start()
        {
            GameEngine.DrawRects.Add(DrawRect);
            GameEngine.ResetRects.Add(ResetRect);
            NotificationCentre.AddObserver(this, "GetNewTouchPosition");
            this.SetInnerText();
            camGUI = GameObject.FindWithTag("GUICamera").camera;
            GetNewTouchPosition();
            degreeSteps = parentData.DegreeSteps;
            activeTouchPoistion = parentData.TouchPosition;
            isDistBaseSize = parentData.IsDistBaseSize;
            // Needs at least activeTouchPoistion + 2 slot positions, or this index goes out of
            // range.
            distOfTPosition = Vector2.Distance(touchPositions[activeTouchPoistion], touchPositions[activeTouchPoistion + 1]);
            titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();

            if (this.ImageName == string.Empty)
                this.textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + OptionName.Replace(" ", string.Empty);
            else
                this.textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + ImageName.Replace(" ", string.Empty);

            // Textures load from Resources by a path built from the menu name and the image name,
            // or the option name when ImageName is empty, with spaces removed; the selected
            // variant adds the suffix "Selected".
            textureSelected = Resources.Load(textureName + "Selected") as Texture;
            textureRegular = (Texture)Resources.Load(textureName);

        }

        // Update is called once per frame
        protected virtual void Update()
        {
            // Resets the world rotation every frame so the item stays upright while the parent
            // turns.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

            if (rectButton.Contains(_IxlaVelInput.TouchUp))
            {
                _SFXController.AudioPlaySFX(0);

                // Positions match after rounding to one decimal, so 2.03 and 1.97 both count as
                // 2.0.
                if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1))
                {
                    if (Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1))
                    {

                        if (ExecutaionType == MenuExecutation.SelectionTap || ExecutaionType == MenuExecutation.Both)
                        {
                            if (IsSendData)
                            {
                                NotificationCentre.PostNotification(new Notification(this, Action, new MenuEventArgs(OptionName, OptionName, MenuExecutation.SelectionTap)));
                            }
                            else
                            {
                                NotificationCentre.PostNotification(new Notification(this, Action));
                            }
                            // Returns after posting, so a selection tap never also triggers a
                            // rotation.
                            return;
                        }
                    }
                }
                for (int i = 0; i < touchPositions.Length; i++)
                {
                    // This test does not depend on i, so an item at the active slot skips every
                    // pass and never rotates the parent; only items elsewhere do.
                    if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1))
                    {
                        if (Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1))
                        {
                            continue;
                        }
                    }
                    if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[i].x, 1))
                    {
                        if (Math.Round(transform.position.y, 1) == Math.Round(touchPositions[i].y, 1))
                        {
                            // degreeSteps is indexed by slot, so it needs at least as many entries
                            // as touchPositions.
                            transform.parent.gameObject.SendMessage("Rotate", degreeSteps[i]);
                        }
                    }
                }
            }
        }

        protected virtual void OnBecameVisible()
        {
            StartCoroutine("DrawRect");
        }

        #endregion
        #region Methods (Private)

        /// <summary>
        /// Callback registered in GameEngine.DrawRects; each call starts a new redraw pass.
        /// </summary>
        private void DrawRect()
        {
            StartCoroutine(DrawRectRoutine());
        }

        protected virtual IEnumerator DrawRectRoutine()
        {
            // While the parent's x scale is 0.8 or less, the pass ends at once and rectButton
            // keeps its last value.
            if (transform.parent.localScale.x <= 0.8)
                yield break;

            bool isSelected = false;

            MyDebug.Log(gameObject.name + " TP: " + touchPositions[activeTouchPoistion] + "  GOP: " + transform.position);
            if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1))
            {
                if (Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1))
                {
                    // The selected look applies only when no touch begins or ends in this frame.
                    if (!_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp)
                    {
                        MyDebug.Log(gameObject.name + "  123 TP: " + touchPositions[activeTouchPoistion] + "  GOP: " + transform.position);
                        renderer.material.SetTexture("_MainTex", textureSelected);
                        transform.localScale = new Vector3(parentData.SelectedScale, parentData.SelectedScale, parentData.SelectedScale);
                        if (parentData.IsReplaceTitle)
                        {
                            if (titleText == null)
                            {
                                titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();
                            }
                            titleText.text = OptionName.ToUpper();
                        }
                        if (isPlaySound)
                        {
                            _SFXController.AudioPlaySFX(1);
                        }

                        yield return StartCoroutine(GameEngine.Wait(0f));
                        // Cleared only after the wait, so the sound has played once; the
                        // unselected branch sets it back to true.
                        isPlaySound = false;
                        isSelected = true;
                    }
                }
            }

            if (!isSelected)
            {
                renderer.material.SetTexture("_MainTex", textureRegular);
                ScaleMenuItem();
                isPlaySound = true;
            }

            yield return new WaitForSeconds(0f);
            // Recomputed in GUI camera space after the scale change above; Update tests touches
            // against this rect.
            rectButton = GameEngine.GetBoundingRect(transform, camGUI);
            switch (ExecutaionType)
            {
                case MenuExecutation.PitPoint:
                case MenuExecutation.Both:
                    if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1))
                    {
                        if (Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1))
                        {
                            if (!_IxlaVelInput.IsTouchPressed)
                            {
                                if (!_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp)
                                {
                                    // For PitPoint and Both, the Action is posted on each redraw
                                    // in which the item is selected, with no touch down, pressed
                                    // or up.
                                    if (!isPlaySound)
                                    {
                                        if (IsSendData)
                                        {
                                            NotificationCentre.PostNotification(new Notification(this, Action, new MenuEventArgs(OptionName, OptionName, MenuExecutation.PitPoint)));
                                        }
                                        else
                                        {
                                            NotificationCentre.PostNotification(new Notification(this, Action));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

            }

        }

        /// <summary>
        /// Worked example with selected scale 1.2, regular 0.8, slot distance 2 and current
        /// distance 1: the ratio is 0.5, the factor is 0.5 × 0.4 = 0.2, and the scale is 1.0. At
        /// distance 2 or more the scale is 0.8. Without distance-based sizing, the item always
        /// takes the regular scale.
        /// </summary>
        protected virtual void ScaleMenuItem()
        {
            curDistOfTPosition = Vector2.Distance(touchPositions[activeTouchPoistion], transform.position);
            if (isDistBaseSize)
            {
                scallFactor = Mathf.Clamp01(curDistOfTPosition / distOfTPosition);
                scallFactor *= Mathf.Abs(parentData.SelectedScale - parentData.RegularScale);
            }
            else
            {
                scallFactor = parentData.SelectedScale - parentData.RegularScale;
            }
            transform.localScale = new Vector3(parentData.SelectedScale - scallFactor, parentData.SelectedScale - scallFactor, parentData.SelectedScale - scallFactor);
        }

        /// <summary>
        /// Runs from Start and again on each "GetNewTouchPosition" notification; it refreshes only
        /// the parent reference and slot positions, not the degree steps or the active index.
        /// </summary>
        protected virtual void GetNewTouchPosition()
        {
            parentData = transform.parent.GetComponent<SuperRidesMenu>();
            touchPositions = parentData.TouchPositions;
        }
        /// <summary>
        /// Does nothing when InnerText is empty. Otherwise it sets the first child TextMesh and
        /// puts the font material on the second MeshRenderer returned, so at least two are needed.
        /// </summary>
        public void SetInnerText()
        {
            if (this.InnerText != string.Empty)
            {
                this.GetComponentInChildren<TextMesh>().text = this.InnerText;
                this.GetComponentInChildren<TextMesh>().font = this.MenuFont;
                this.GetComponentsInChildren<MeshRenderer>()[1].material = this.MenuFont.material;
            }
        }
        protected virtual void ResetRect()
        {
            // A zero-size rect contains no point, so taps are ignored until the next redraw
            // measures the item again.
            this.rectButton = new Rect(0,0.0f,0f,0f);
        }
        #endregion
    }
}
