/*
 * Lists two storage resource types, container and blob, valued 0 and 1.
 */
using UnityEngine;

namespace Azure.StorageServices
{
	public enum ResType {
		container,
		blob
	}
}
