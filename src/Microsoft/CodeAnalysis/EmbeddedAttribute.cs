/*
 * Empty marker attribute, limited to its own assembly.
 */
using System;

namespace Microsoft.CodeAnalysis;

internal sealed class EmbeddedAttribute : Attribute
{
    public EmbeddedAttribute() { }
}
