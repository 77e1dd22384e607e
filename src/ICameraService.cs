/*
 * Declares the camera operations callers rely on: enabling, presets, one-off and constant shakes,
 * scene transitions that report completion through a callback, backdrop sprites and colour,
 * instant moves, zoom, and pan with pan-boundary listeners.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;

/// <summary>
/// The game camera as the systems and scripts see it: presets, pan, zoom, shakes, backdrops and
/// scene transitions.
/// </summary>
public interface ICameraService
{
    void SetCameraEnabled(bool enabled);
    void SetPreset(CameraPreset preset);
    void Shake(ShakePreset preset);
    void ConstantShake(ConstantShakePreset preset);
    void StopConstantShake(float duration);
    /// <summary>
    /// Completion comes through done rather than a return value, so callers chain their next step
    /// there; withLoadingAnimation is false unless passed.
    /// </summary>
    void TransitionExit(CameraTransitionData data, Action done, bool withLoadingAnimation = false);
    void TransitionEnter(CameraTransitionData data, Action done);
    void SetBackgroundImage(Sprite sprite);
    void SetForegroundImage(Sprite sprite);
    void SetBackgroundColor(Color color);
    void MoveCameraInstantlyToPosition(Vector3 position);
    void ZoomIn();
    void ZoomOut();
    void EnablePan();
    void DisablePan();
    /// <summary>
    /// Each callback takes four bool values; RemovePanBoundaryListener is the matching call to
    /// detach one.
    /// </summary>
    void AddPanBoundaryListener(Action<bool, bool, bool, bool> callback);
    void RemovePanBoundaryListener(Action<bool, bool, bool, bool> callback);
    void CenterOnCharacters();
}
