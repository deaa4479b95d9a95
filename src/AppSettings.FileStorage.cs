/*
 * Chooses which file storage service each consumer uses: a default, plus separate choices for the
 * shell, the audio loader and cross promotion. All four start with the same enum value.
 */
using FullInspector;
using MTK;
using MTK.FileStorage;
using System;
using UnityEngine;

public partial class AppSettings
{
    [Serializable]
    public class FileStorageSettings
    {
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов по умолчанию")]
        public CyreDorStorageServices defaultStorage = CyreDorStorageServices.OVH;

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов оболочки")]
        public CyreDorStorageServices StorageForShell = CyreDorStorageServices.OVH;

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов для звуков")]
        public CyreDorStorageServices StorageForAudioLoader = CyreDorStorageServices.OVH;

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Выбор сервиса хранения файлов для Cross promotion")]
        public CyreDorStorageServices StorageForCrossPromo = CyreDorStorageServices.OVH;
    }
}
