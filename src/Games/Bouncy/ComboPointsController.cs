/*
 * Holds the state of the current shot: four flags (touched, board, high, buzzer) and a combo
 * counter. Each is set and cleared only by its own named EventManager event, e.g. "BoardTouched"
 * from BoardController. Other code reads them through the status methods on the static Instance.
 * Setting a flag twice has no further effect; each "AddCombo" adds one with no upper limit, and
 * "ResetCombo" returns it to 0.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    public class ComboPointsController : MonoBehaviour {

        /// <summary>
        /// Set in Awake, so the last instance awakened is the one reached here.
        /// </summary>
        public static ComboPointsController Instance;

        private UnityAction touchEnvi;
        private UnityAction resetTouch;
        private UnityAction addCombo;
        private UnityAction resetCombo;
        private UnityAction boardTouched;
        private UnityAction resetBoard;
        private UnityAction highShot;
        private UnityAction resetHighShot;
        private UnityAction buzzerStatus;
        private UnityAction resetBuzzerStatus;
        
        

        private bool touched;
        private bool board;
        private bool high;
        private bool buzzer;        

        /// <summary>
        /// Public, so it can also be written directly, bypassing the "AddCombo" and "ResetCombo"
        /// events.
        /// </summary>
        [HideInInspector]
        public int comboCounter;

        private void Awake() {
            Instance = this;
            // Delegates are built here, before OnEnable subscribes them, and the same instances
            // are passed to StopListening.
            touchEnvi = new UnityAction(EnviTouched);
            resetTouch = new UnityAction(ResetTouch);
            addCombo = new UnityAction(AddComboPoint);
            resetCombo = new UnityAction(ResetComboPoint);
            boardTouched = new UnityAction(BoardTouched);
            resetBoard = new UnityAction(ResetBoard);
            highShot = new UnityAction(HighShot);
            resetHighShot = new UnityAction(ResetHighShot);
            buzzerStatus = new UnityAction(Buzzer);
            resetBuzzerStatus = new UnityAction(ResetBuzzer);
        }

        private void OnEnable()
        {
            EventManager.StartListening("EnviTouched", touchEnvi);
            EventManager.StartListening("ResetTouch", resetTouch);
            EventManager.StartListening("AddCombo", addCombo);
            EventManager.StartListening("ResetCombo", resetCombo);
            EventManager.StartListening("BoardTouched", boardTouched);
            // The board flag is cleared by "BoardReset", unlike the other flags, whose clear
            // events start with "Reset".
            EventManager.StartListening("BoardReset", resetBoard);
            EventManager.StartListening("HighShot", highShot);
            EventManager.StartListening("ResetHighShot", resetHighShot);
            EventManager.StartListening("Buzzer", buzzerStatus);
            EventManager.StartListening("ResetBuzzer", resetBuzzerStatus);
        }

        private void OnDisable() {
            EventManager.StopListening("EnviTouched", touchEnvi);
            EventManager.StopListening("ResetTouch", resetTouch);
            EventManager.StopListening("AddCombo", addCombo);
            EventManager.StopListening("ResetCombo", resetCombo);
            EventManager.StopListening("BoardTouched", boardTouched);
            EventManager.StopListening("BoardReset", resetBoard);
            EventManager.StopListening("HighShot", highShot);
            EventManager.StopListening("ResetHighShot", resetHighShot);
            EventManager.StopListening("Buzzer", buzzerStatus);
            EventManager.StopListening("ResetBuzzer", resetBuzzerStatus);
        }

        private void EnviTouched() {
            touched = true;
        }

        private void ResetTouch() {
            touched = false;
        }

        private void AddComboPoint() {
            comboCounter++;
        }
        private void ResetComboPoint() {
            comboCounter = 0;
        }

        private void BoardTouched() {
            board = true;
        }

        private void ResetBoard()
        {
            board = false;
        }
        private void HighShot() {
            high = true;
        }

        private void ResetHighShot() {
            high = false;
        }

        private void Buzzer() {
            buzzer = true;
        }
        private void ResetBuzzer() {
            buzzer = false;
        }


        /// <summary>
        /// The status methods only read state; they change nothing.
        /// </summary>
        public bool TouchStatus() {
            return touched;
        }

        public int ComboStatus() {
            return comboCounter;
        }

        public bool BoardStatus() {
            return board;
        }

        public bool HighStatus() {
            return high;
        }

        public bool BuzzerStatus()
        {
            return buzzer;
        }
    }
}
