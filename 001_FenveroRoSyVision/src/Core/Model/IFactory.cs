/*
 * Model object factory tied to a namespace URI that creates instances from a Type.
 */
using System;

namespace Fenvero.RoSyVision.Core.Model {
    public interface IFactory {
        string NamespaceUri { get; }

        object Create(Type type);
    }
}
