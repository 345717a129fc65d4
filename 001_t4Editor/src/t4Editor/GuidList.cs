/*
 * Holds fixed GUIDs; the factory GUID matches EditorFactory's Guid attribute and serves as its
 * command UI GUID.
 */
using System;

namespace qualeNo
{
    static class GuidList
    {
        public static readonly Guid guidEditorCmdSet = new Guid("{2513aa38-e57d-47d5-b6e1-a09061e103d7}");
        public static readonly Guid guidEditorFactory = new Guid("{93fa4dc3-61ec-47af-b0ca-50cad3caf049}");
    };
}
