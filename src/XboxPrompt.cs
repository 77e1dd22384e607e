/*
 * MonoBehaviour holding the serialized parts of a prompt dialog: canvas, canvas group, message box
 * and its two text fields, button hints, arrow animation, and yes and no buttons. It also keeps
 * callbacks for assignment (taking a bool) and for warnings.
 */
using System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RalraRo;
using DG.Tweening;

public class XboxPrompt : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Transform messageBoxTransform;

    [SerializeField]
    private TextMeshProUGUI messageBoxText;

    [SerializeField]
    private TextMeshProUGUI messageBottomBoxText;

    [SerializeField]
    private ButtonHint submitButtonHint;


    [SerializeField]
    private ButtonHint buttonHint;

    [SerializeField]
    private StaticAnimation arrowAnimation;

    [SerializeField]
    private Button yesButton;

    [SerializeField]
    private Button noButton;

    [SerializeField]
    private GameObject arrow;

    private Action<bool> assignmentCompleteCallback;
    private Action warningCompleteCallback;
    private int assigningPlayer = 1;
    /// <summary>
    /// {0} is a composite-format slot for one argument.
    /// </summary>
    private string joinFormatString = "{0} press any button to join.";
}
