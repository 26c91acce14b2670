/*
 * Declares IOUtil in Lantevan.Base as a class with no members.
 */
using System.Security.Cryptography;
using Lantevan.Base;
using UnityEngine;

namespace Lantevan.Base
{
    public class IOUtil
    {
    }
}
