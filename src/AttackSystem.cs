/*
 * Runs the timed key-sequence attack. A left click starts a round if none is running. The
 * coroutine spawns n_slots random arrow-key slots and counts down maxTime on the slider. Each
 * frame it checks only the oldest unjudged slot. When time runs out it destroys the slots and
 * shows the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AttackSystem : MonoBehaviour
{
    static AttackSystem instance;
    public static AttackSystem MyInstance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<AttackSystem>();
            return instance;
        }
    }

    public Sprite[] keyboardSprites;
    [SerializeField] GameObject attackSlotPf;
    [SerializeField] Fadeable panel;
    [SerializeField] Slider countdownSlider;
    [SerializeField] GameObject slotsObj;
    [SerializeField] int n_slots;
    [SerializeField] TMP_Text points;
    /// <summary>
    /// The queue holds slots not yet judged, in spawn order. The list keeps every slot of the round
    /// so they can all be destroyed at the end.
    /// </summary>
    Queue<AttackSlot> slots = new Queue<AttackSlot>();
    List<AttackSlot> slotsReference = new List<AttackSlot>();
    [SerializeField] float maxTime = 2f;
    float counter;
    int correctSlots;

    private void Start()
    {
    }
    private void Update()
    {
        // GameTools is handed the key, the action and a null second action; every trigger calls
        // Attack, which ignores it while a round runs.
        GameTools.MyInstance.KeyPressedAction(KeyCode.Mouse0, () => { Attack(); }, null);
    }
    IEnumerator AttackCorroutine()
    {
        Debug.Log("Ataque empezado");
        panel.FadeInstantly();
        correctSlots = 0;
        counter = maxTime;
        countdownSlider.maxValue = maxTime;
        SpawnSlots(n_slots);

        // Runs until counter drops below zero. With maxTime 2 at 60 frames per second, that is
        // about 120 frames.
        while(counter >= 0f)
        {
            countdownSlider.value = counter;
            counter -= Time.deltaTime;
            if (slots.Count > 0)
            {
                // Only the queue's head is checked, so keys must be pressed in order. Both
                // callbacks dequeue it, so each slot is judged once: the first counts it correct,
                // the second marks it wrong.
                GameTools.MyInstance.KeyPressedAction(slots.Peek().code, () => { slots.Peek().Correct(); correctSlots++; slots.Dequeue(); }, () => { slots.Peek().Incorrect(); slots.Dequeue(); });
            }
            yield return null;
        }
        foreach(AttackSlot slot in slotsReference)
        {
            Destroy(slot.gameObject);
        }
        slotsReference.Clear();
        slots.Clear();
        panel.FadeInstantly();
        UpdateText();
    }

    public void UpdateText()
    {
        // Each correct slot is worth 100, so 3 correct slots show "Puntuacion: 300".
        int score = correctSlots * 100;
        points.text = "Puntuacion: " + score.ToString();
    }

    public void Attack()
    {
        // slotsReference is filled before the coroutine first yields and cleared at its end, so it
        // is non-empty exactly while a round runs.
        if (slotsReference.Count == 0)
        {
            StartCoroutine(AttackCorroutine());
        }
    }
    public void SpawnSlots(int number)
    {
        for (int i = 0; i < number; i++)
        {
            GameObject go = GameTools.MyInstance.InstantiateObject(attackSlotPf, slotsObj.transform);
            AssignKeyType(go.GetComponent<AttackSlot>());
            go.name = go.GetComponent<AttackSlot>().code.ToString() + " Slot";

            slots.Enqueue(go.GetComponent<AttackSlot>());
            slotsReference.Add(go.GetComponent<AttackSlot>());
        }
    }
    public void AssignKeyType(AttackSlot slot)
    {
        // The int Range excludes 4, giving 0 to 3. keyboardSprites needs at least four sprites, in
        // the order down, up, left, right, to match the switch.
        int opt = Random.Range(0, 4);
        slot.GetComponent<Image>().sprite = keyboardSprites[opt];
        switch (opt)
        {
            case 0: slot.code = KeyCode.DownArrow;  break;
            case 1: slot.code = KeyCode.UpArrow;  break;
            case 2: slot.code = KeyCode.LeftArrow;  break;
            case 3: slot.code = KeyCode.RightArrow; break;
        }
    }
}
