/*
 * Declares the contracts and small enums shared by the inspector and its serialization: member
 * filters, ordering, serialization callbacks, object-reference storage, persisted state, and
 * metadata providers. Each interface is a contract only, and the types that implement it decide
 * the behavior.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector {
    public enum CommentType {
        None,
        Info,
        Warning,
        Error,
    }

    public interface IGraphMetadataItemPersistent {
        bool ShouldSerialize();
    }

    public interface IInspectedMemberFilter {
        /// <summary>
        /// Overloaded so a filter can judge inspected properties and methods separately.
        /// </summary>
        bool IsInterested(InspectedProperty property);
        bool IsInterested(InspectedMethod method);
    }

    public interface IInspectorAttributeOrder {
        /// <summary>
        /// A double allows fractional order values.
        /// </summary>
        double Order { get; }
    }

    public interface ISerializationCallbacks {
        /// <summary>
        /// Four hooks, one before and one after each of serialization and deserialization.
        /// </summary>
        void OnBeforeSerialize();
        void OnAfterSerialize();
        void OnBeforeDeserialize();
        void OnAfterDeserialize();
    }

    public interface ISerializationOperator {
        /// <summary>
        /// Converts between Unity objects and int storage ids: storing returns an id, and
        /// retrieving takes one.
        /// </summary>
        UnityEngine.Object RetrieveObjectReference(int storageId);
        int StoreObjectReference(UnityEngine.Object obj);
    }

    public interface ISerializedObject {
        /// <summary>
        /// State is exposed as a list of Unity object references and as separate lists of string
        /// keys and values, with IsRestored both readable and settable.
        /// </summary>
        void RestoreState();
        void SaveState();
        bool IsRestored { get; set; }
        string SharedStateGuid { get; }
        List<UnityEngine.Object> SerializedObjectReferences { get; set; }
        List<string> SerializedStateKeys { get; set; }
        List<string> SerializedStateValues { get; set; }
    }

    public struct fiGraphMetadataChild {
        /// <summary>
        /// Wraps one metadata reference in a value type.
        /// </summary>
        public fiGraphMetadata Metadata;
    }

    public interface fiICollectionAttributeProvider {
        IEnumerable<object> GetAttributes();
    }

    public interface fiIPersistentMetadataProvider {
        void RestoreData(FullInspector.Internal.fiUnityObjectReference target);
        void Reset(FullInspector.Internal.fiUnityObjectReference target);
        Type MetadataType { get; }
    }

    public interface fiISerializerMetadata {
        Guid SerializerGuid { get; }
        Type SerializerType { get; }
        Type[] SerializationOptInAnnotationTypes { get; }
        Type[] SerializationOptOutAnnotationTypes { get; }
    }

    public enum fiLogicalOperator {
        AND,
        OR,
    }

    public interface tkContextLabelRequest {
        GUIContent Label { get; set; }
    }

    public interface tkCustomEditor {
        tkControlEditor GetEditor();
    }
}

namespace FullInspector.Internal {
    public interface fiIGraphMetadataStorage {
        void RestoreData(fiUnityObjectReference target);
    }

    public interface fiILoadedSerializers {
        /// <summary>
        /// Reports the default serializer provider type and an array of every loaded provider type.
        /// </summary>
        Type DefaultSerializerProvider { get; }
        Type[] AllLoadedSerializerProviders { get; }
    }

    public interface fiIValueProxyAPI {
        object Value { get; set; }
        void SaveState();
        void LoadState();
    }
}

namespace FullInspector.LayoutToolkit {
    public enum fiExpandMode {
        Expand,
        Fixed,
    }
}
