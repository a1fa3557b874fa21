using System;

namespace SysaVo.ChartFX.Base {

/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs"]/*' />
/// <devdoc>
///    <para>Provides event handlers that can be used to provide user events through
///       serialization.</para>
/// </devdoc>
public class CreateSerializedObjectEventArgs : System.EventArgs {
	/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs.kType"]/*' />
	/// <devdoc>
	///    <para>The type used to serialize an object.</para>
	/// </devdoc>

	private Type kType;

	/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs.kObject"]/*' />
	/// <devdoc>
	///    <para>The object that will be serialized.</para>
	/// </devdoc>
	private Object kObject;
		
	/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs.CreateSerializedObjectEventArgs"]/*' />
	/// <devdoc>
	///    <para> Constructs a new event handler and <see cref="SysaVo.ChartFX.Base.CreateSerializedObjectEventArgs.Type"/> 
	///       property.</para>
	/// </devdoc>
	public CreateSerializedObjectEventArgs(Type type) {
		// The Object is never set here. A handler must set it or it stays null.
		kType = type;
	}

	/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs.Type"]/*' />
	/// <devdoc>
	///    <para>Gets the type used to serialize an object.</para>
	/// </devdoc>
	public Type Type {
		get{return kType;}
	}

	/// <include file='doc\CreateSerializedObjectEventArgs.uex' path='docs/doc[@for="CreateSerializedObjectEventArgs.Object"]/*' />
	/// <devdoc>
	///    <para>Gets or sets the object being serialized.</para>
	/// </devdoc>
	public Object Object {
		get{return kObject;}
		set{kObject = value;}
	}
}

}
