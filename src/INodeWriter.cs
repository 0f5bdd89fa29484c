/*
 * Internal writer contract with the same push/pop and element, attribute and content writes as
 * IWritableNode.
 */
using System;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	internal interface INodeWriter : IDisposable
	{
		void PushNode(string name);
		void PopNode();

		void WriteElement(NodeData data);
		void WriteAttribute(NodeData data);
		void WriteContent(NodeData data);
	}
}
