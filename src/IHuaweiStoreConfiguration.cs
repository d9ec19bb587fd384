/*
 * Extends the Unity Purchasing store configuration with one method taking a public key string.
 */
using UnityEngine.Purchasing.Extension;

public interface IHuaweiStoreConfiguration : IStoreConfiguration
{
    void SetInfo(string pubKey);
}
