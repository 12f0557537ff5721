/*
 * Declares RemoteConfig as a subclass of RemoteConfigTech that adds no members of its own.
 */
using UnityEngine;

public class RemoteConfig : RemoteConfigTech
{
}
