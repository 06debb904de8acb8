/*
 * Enums for camera capture size and saved image format, JPG or PNG.
 */
using UnityEngine;

public enum AN_CameraCaptureType { Thumbnail = 0, FullSizePhoto = 1 }
public enum AndroidCameraImageFormat { JPG = 0, PNG = 1 }
