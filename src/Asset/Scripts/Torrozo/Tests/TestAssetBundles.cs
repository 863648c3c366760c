/*
 * An empty component; it declares no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using System.Security.Cryptography;


public class TestAssetBundles : MonoBehaviour 
{
}
