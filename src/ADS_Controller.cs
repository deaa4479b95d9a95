/*
 * Derives from MonoSingleton of its own type and adds no members.
 */
using UnityEngine;
public class ADS_Controller : MonoSingleton<ADS_Controller>
{
}
