/*
 * Lets C# code create and drive a Java object of the registered class com/amplitude/api/Identify,
 * with every field read, constructor call and method call going through JNI via the shared static
 * _members table, which finds members by a name plus JNI type descriptor string. Each Java method
 * has three parts: a public virtual C# overload that turns its arguments into JNI values, invokes
 * the Java method and wraps the Identify it returns; a static n_ callback that Java enters when a
 * managed subclass overrides that overload; and a handler getter, named in the overload's Register
 * attribute, that builds and caches the callback's delegate. Strings and arrays become JNI local
 * references that each overload frees in a finally block. Arrays are copied in both directions, so
 * element changes made on either side reach the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amplitude.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']"
	[global::Android.Runtime.Register ("com/amplitude/api/Identify", DoNotGenerateAcw=true)]
	public class Identify : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/field[@name='TAG']"
		[global::Android.Runtime.Register ("TAG")]
		public const string Tag = (string) "com.amplitude.api.Identify";

		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/field[@name='userProperties']"
		[Android.Runtime.Register ("userProperties")]
		protected  global::System.Collections.ICollection UserProperties {
			// Reads the Java field userProperties, declared as java.util.Set, through JNI and
			// wraps the returned local reference as a managed collection. TransferLocalRef hands
			// that reference to the wrapper, so the getter frees nothing itself. Each read
			// performs a new JNI field access.
			get {
				return global::Android.Runtime.JavaSet.FromJniHandle (_members.InstanceFields.GetObjectValue ("userProperties.Ljava/util/Set;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Obtains a local JNI reference that represents the managed collection as a Java
				// Set. It is needed only for the field write below and is released in the finally
				// block, even when the write throws.
				IntPtr native_value = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					// The key joins the Java field name and its JNI type descriptor, so _members
					// finds exactly that field. If the descriptor differs from the field's
					// declared Java type, the lookup fails at run time.
					_members.InstanceFields.SetValue ("userProperties.Ljava/util/Set;", this, new JniObjectReference (native_value));
				} finally {
					// Deleting the local reference leaves the field untouched, because the Java
					// object now holds its own reference. Without this line, every set would leave
					// a slot occupied in the calling thread's JNI local reference table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/field[@name='userPropertiesOperations']"
		[Android.Runtime.Register ("userPropertiesOperations")]
		protected  global::Org.Json.JSONObject UserPropertiesOperations {
			// Reads the Java field userPropertiesOperations, declared as org.json.JSONObject, and
			// returns the managed JSONObject peer for it. TransferLocalRef gives the local
			// reference from the field read to the returned wrapper.
			get {
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(_members.InstanceFields.GetObjectValue("userPropertiesOperations.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Works like the UserProperties setter, except that the value is already a Java
				// peer. Only a new local reference to its Java object is made, and it is written
				// into the field under the JSONObject descriptor.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("userPropertiesOperations.Lorg/json/JSONObject;", this, new JniObjectReference (native_value));
				} finally {
					// Frees only this setter's extra local reference. The value's managed peer
					// keeps its own reference and stays usable after the assignment.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Hides the inherited class_ref with the JNI class handle that _members resolved for
		/// com/amplitude/api/Identify. Code inside this binding that asks Identify for its class
		/// therefore gets this Java class and not a base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns _members so the Java.Lang.Object base resolves fields and methods against the
		/// Java Identify class. The two attributes only hide the property from debugger views and
		/// editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Supplies the base class with the Java class handle of Identify as its threshold class.
		/// It is the same handle that class_ref returns.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies the managed type recorded in _members, which is typeof(Identify) from its
		/// construction below. It is paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. transfer states whether
		/// the new peer takes over javaReference or only borrows it, and GetObject can create peers
		/// through this constructor when it wraps returned Identify objects.
		/// </summary>
		protected Identify (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/constructor[@name='Identify' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Identify () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor ran with a zero handle, so a non-zero handle here means a Java
			// object is already attached to this instance. That happens when Java created the
			// object first and is now activating its managed peer, and making a second Java object
			// must then be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// JNI descriptor of the Java constructor with no parameters and a void result. Both
			// creation steps below receive it, so they refer to the same constructor.
			const string __id = "()V";
			try {
				// Passing the runtime type rather than typeof(Identify) lets a managed subclass
				// get a Java object of its own registered Java class. The null stands for an empty
				// argument list, which matches the ()V descriptor.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Attaches the new Java object to this peer. TransferLocalRef lets the runtime
				// take over the local reference, so the peer keeps the object alive after the
				// constructor returns.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the creation begun above for the same descriptor and instance. It runs
				// after SetHandle, so the peer already owns its Java handle during this step.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java method add(String, double), filled by the getter below.
		/// Keeping it in a static field keeps the delegate reachable for as long as native code may
		/// call through it.
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_D;
		/// <summary>
		/// The Register attribute on Add(string, double) names this getter. The runtime calls it
		/// when it binds Java's add(String, double) to C# for a managed subclass that overrides the
		/// method.
		/// </summary>
		static Delegate GetAdd_Ljava_lang_String_DHandler ()
		{
			// Builds the delegate on the first request only, and later calls return the same
			// instance. The cast fixes the delegate type to the callback's exact JNI parameter
			// list: environment, object, key handle and double.
			if (cb_add_Ljava_lang_String_D == null)
				cb_add_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_L) n_Add_Ljava_lang_String_D);
			return cb_add_Ljava_lang_String_D;
		}

		/// <summary>
		/// Java enters here when it calls add(String, double) on an object whose managed type
		/// overrides Add. The callback turns the raw handles into managed values, runs the virtual
		/// Add and returns a handle for the result.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			// DoNotTransfer, because native__this belongs to Java's calling frame: the callback
			// may look up the managed peer but must neither take nor free that reference. Finding
			// the existing peer is what lets a C# override run.
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the key to a C# string. DoNotTransfer leaves Java's reference to it
			// untouched.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls through the virtual method, so an override runs. ToLocalJniHandle returns a
			// new local reference to the result's Java object, which Java owns once the callback
			// returns.
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register ("add", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_DHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, double p1)
		{
			// Calls Java add with descriptor (Ljava/lang/String;D). The key becomes a new local
			// JNI string here, while the double is passed by value and needs no cleanup.
			// Add("score", 2.5) selects this overload because 2.5 is a double literal.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// stackalloc places the two-entry argument buffer on the stack, so no heap
				// allocation is made per call. Entries must follow the descriptor's order: key
				// first, value second.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// One string names the Java method and its descriptor together. _members resolves
				// that pair and invokes the method virtually on this object's Java handle, so a
				// Java override runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", this, __args);
				// Wraps the returned Java Identify. TransferLocalRef makes the wrapper the owner
				// of the local reference. If Java returns this same object, GetObject finds the
				// existing peer instead of creating a second one.
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether or not the Java call throws, so the key's local reference never
				// outlives this method.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's add(String, float), created on demand by the getter that
		/// follows.
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_F;
		static Delegate GetAdd_Ljava_lang_String_FHandler ()
		{
			// Same lazy pattern as the double version, but the cast selects a delegate whose last
			// parameter is a 32-bit float, matching descriptor F.
			if (cb_add_Ljava_lang_String_F == null)
				cb_add_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_L) n_Add_Ljava_lang_String_F);
			return cb_add_Ljava_lang_String_F;
		}

		/// <summary>
		/// Java reaches this callback only for add(String, float). The float arrives as a plain
		/// value, and only the object and key come in as handles.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The float overload is chosen here by C# overload resolution on the float p1, so this
			// dispatch to Add cannot reach the double version.
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register ("add", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_FHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, float p1)
		{
			// Add(string, float) maps to descriptor F. Add("ratio", 0.5f) selects it, while the
			// plain literal 0.5 selects the double overload, so the C# suffix decides which Java
			// add receives the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The descriptor string must match the argument types packed above. Packing a
				// float under a D descriptor would make Java read the wrong slot type.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases only the key string; the float needs no cleanup.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's add(String, int).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_I;
		static Delegate GetAdd_Ljava_lang_String_IHandler ()
		{
			// Created once and reused. The delegate type's last parameter is a 32-bit int,
			// matching descriptor I.
			if (cb_add_Ljava_lang_String_I == null)
				cb_add_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Add_Ljava_lang_String_I);
			return cb_add_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for add(String, int) when a managed override exists. The int comes in by value
		/// and is handed unchanged to Add(string, int).
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("add", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_IHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, int p1)
		{
			// Add(string, int) maps to descriptor I, a Java 32-bit int. Add("visits", 1) picks it,
			// because an int argument matches int exactly and C# prefers that over widening to
			// long, float or double.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Resolved by its full name and descriptor, so the int version of add runs even
				// though other add overloads share the name.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The only local reference created in this method is the key string, and it is
				// freed here.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's add(String, String).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetAdd_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Built once. Both parameters after the object are handles, so the delegate type has
			// two reference slots after native__this.
			if (cb_add_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_add_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Add_Ljava_lang_String_Ljava_lang_String_);
			return cb_add_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for add(String, String): both strings arrive as Java references owned by the
		/// caller.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second string is converted the same way as the key, also without taking Java's
			// reference.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("add", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, string p1)
		{
			// Add(string, string) uses descriptor (Ljava/lang/String;Ljava/lang/String;).
			// Add("plan", "pro") selects it because both arguments are strings.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A second local reference, for the value. Each NewString has a matching
			// DeleteLocalRef in the finally block, so both are freed even if the call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The value string's reference is freed after the key's, and both deletions run
				// whatever the call outcome.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's add(String, long).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_J;
		static Delegate GetAdd_Ljava_lang_String_JHandler ()
		{
			// Created on first request, with a delegate type whose last parameter is a 64-bit
			// long, matching descriptor J.
			if (cb_add_Ljava_lang_String_J == null)
				cb_add_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_Add_Ljava_lang_String_J);
			return cb_add_Ljava_lang_String_J;
		}

		/// <summary>
		/// Callback for add(String, long): the long is passed by value straight to the managed
		/// overload.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("add", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_JHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, long p1)
		{
			// Add(string, long) maps to descriptor J, Java's 64-bit long. A long variable holding
			// 3000000000, which exceeds the int range, reaches this overload; a 5L literal does
			// too.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The J in the descriptor has to match the 64-bit JniArgumentValue built from p1,
				// or Java would read the wrong width.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the key needs freeing, because the long was passed by value.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's add(String, JSONObject).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate GetAdd_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// Built once. Both trailing parameters are references, so it uses the same delegate
			// type as the two-string callback.
			if (cb_add_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_add_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Add_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_add_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for add(String, JSONObject) on an overriding subclass.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the JSON object as its managed JSONObject peer without taking over the
			// reference, which stays owned by Java's calling frame.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("add", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Add (string p0, global::Org.Json.JSONObject p1)
		{
			// Add(string, JSONObject) uses descriptor (Ljava/lang/String;Lorg/json/JSONObject;).
			// Unlike the key, the JSONObject already has a Java reference held by its peer, so no
			// new local reference is made for it.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// JniArgumentValue reads the peer's existing reference. That is why the finally
				// block below deletes nothing for p1.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("add.(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p1 reachable until the Java call has returned. Otherwise the collector
				// could finalize the peer and release its Java reference while Java is still using
				// the handle copied into the argument buffer.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, boolean).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_Z;
		static Delegate GetAppend_Ljava_lang_String_ZHandler ()
		{
			// Built once. The delegate type's last parameter is a C# bool for JNI boolean,
			// descriptor Z.
			if (cb_append_Ljava_lang_String_Z == null)
				cb_append_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_Append_Ljava_lang_String_Z);
			return cb_append_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Callback for append(String, boolean): Java's boolean arrives as a C# bool and goes
		/// directly to Append.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("append", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_ZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, bool p1)
		{
			// Append(string, bool) uses descriptor Z. Among the add overloads none takes a bool,
			// so a bool value can go through append but not through add.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// append with a Z descriptor is resolved on its own, separately from the add
				// overloads above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, boolean[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayZ;
		static Delegate GetAppend_Ljava_lang_String_arrayZHandler ()
		{
			// Built once. The array arrives as a reference, so the delegate type has two reference
			// slots.
			if (cb_append_Ljava_lang_String_arrayZ == null)
				cb_append_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayZ);
			return cb_append_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Callback for append(String, boolean[]) when C# overrides Append(string, bool[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java boolean[] into a new C# bool[], so the override works on
			// managed memory rather than on the Java array.
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			// The result handle is taken before the copy-back below, so any edits the override
			// made to p1 are complete when they are written to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writes the managed elements back into the Java array, so a change such as the
			// override setting p1[0] to false is seen by the Java caller. A null Java array gives
			// a null p1, which this check skips.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[Register ("append", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, bool[] p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray creates a Java boolean[] holding p1's elements and returns its local
			// reference. For a null p1 no array is made, which is why the cleanup below depends on
			// p1.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Java receives its own array through this reference, not the C# memory, so edits
				// on the Java side need the copy-back in the finally block.
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Only when an array was created: copy the Java array's current elements into p1,
				// so in-place changes made by the Java method reach the C# caller, then free the
				// local reference. With p1 = {true, false}, a Java write of true at index 1 leaves
				// p1 as {true, true}.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps the managed array reachable until the end of the finally block, as in the
				// other array overloads.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, double).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_D;
		static Delegate GetAppend_Ljava_lang_String_DHandler ()
		{
			// Same lazy creation as add's double handler, bound to n_Append_Ljava_lang_String_D
			// instead.
			if (cb_append_Ljava_lang_String_D == null)
				cb_append_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_L) n_Append_Ljava_lang_String_D);
			return cb_append_Ljava_lang_String_D;
		}

		/// <summary>
		/// Callback for append(String, double). Like every callback here, it reads the peer and key
		/// with DoNotTransfer.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register ("append", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_DHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, double p1)
		{
			// Append(string, double) uses descriptor D, and the double travels by value.
			// Append("scores", 9.5) selects it because 9.5 is a double literal.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, double[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayD;
		static Delegate GetAppend_Ljava_lang_String_arrayDHandler ()
		{
			// Built once for the array callback.
			if (cb_append_Ljava_lang_String_arrayD == null)
				cb_append_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayD);
			return cb_append_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Callback for append(String, double[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Makes a managed double[] copy of the Java array for the override to use.
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Returns any element changes to the Java array, so an override that sets p1[0] = 1.5
			// leaves 1.5 at index 0 for Java. Skipped when Java passed null.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register ("append", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, double[] p1)
		{
			// Append(string, double[]) uses descriptor [D, a Java double[]. NewArray copies p1's
			// elements into a new Java array whose reference is released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [D descriptor has to match the array type NewArray built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The copy-back runs before the reference is deleted, because it reads through
				// native_p1. Reversing the two steps would read from a freed reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, float).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_F;
		static Delegate GetAppend_Ljava_lang_String_FHandler ()
		{
			// Created once, with a float as the final delegate parameter.
			if (cb_append_Ljava_lang_String_F == null)
				cb_append_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_L) n_Append_Ljava_lang_String_F);
			return cb_append_Ljava_lang_String_F;
		}

		/// <summary>
		/// Callback for append(String, float), which passes the float by value to Append.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register ("append", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_FHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, float p1)
		{
			// Append(string, float) uses descriptor F. A float argument such as 1.5f selects it,
			// while 1.5 selects the double overload.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string; the float needs no cleanup.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, float[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayF;
		static Delegate GetAppend_Ljava_lang_String_arrayFHandler ()
		{
			// Built on first request for the float array callback.
			if (cb_append_Ljava_lang_String_arrayF == null)
				cb_append_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayF);
			return cb_append_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Callback for append(String, float[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java float[] into a managed float[] for the override.
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Copies the managed elements back so Java sees changes made by the override. A null
			// Java array is skipped.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float[]']]"
		[Register ("append", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, float[] p1)
		{
			// Append(string, float[]) uses descriptor [F. The Java array is a copy, so changes the
			// Java method makes reach p1 only through the copy-back below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [F descriptor must match the float array made by NewArray.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Skipped for a null p1, because NewArray created nothing to copy from or delete.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the finally block ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, int).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_I;
		static Delegate GetAppend_Ljava_lang_String_IHandler ()
		{
			// Created once, with an int as the last delegate parameter.
			if (cb_append_Ljava_lang_String_I == null)
				cb_append_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Append_Ljava_lang_String_I);
			return cb_append_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for append(String, int).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("append", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_IHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, int p1)
		{
			// Append(string, int) uses descriptor I. Append("ids", 7) selects it, because an int
			// literal matches int exactly.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, int[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayI;
		static Delegate GetAppend_Ljava_lang_String_arrayIHandler ()
		{
			// Built once for the int array callback.
			if (cb_append_Ljava_lang_String_arrayI == null)
				cb_append_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayI);
			return cb_append_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Callback for append(String, int[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java int[] into a managed int[].
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Pushes any element changes back to the Java array so the Java caller sees them.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int[]']]"
		[Register ("append", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, int[] p1)
		{
			// Append(string, int[]) uses descriptor [I. Passing new[] { 1, 2 } creates a
			// two-element Java int[] holding 1 and 2.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// After the call, elements are copied from Java back into p1, then the local array
				// reference is released. With p1 = {1, 2}, a Java write of 5 at index 0 leaves p1
				// as {5, 2}.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through the copy-back.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, String).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetAppend_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Built once, with two reference parameters after the object.
			if (cb_append_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_append_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_Ljava_lang_String_);
			return cb_append_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for append(String, String): both the key and the value are Java strings
		/// converted without ownership.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("append", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, string p1)
		{
			// Append(string, string) sends both arguments as new local Java strings.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Second local reference, for the value. It is freed together with the key.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Both string references are released whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, String[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate GetAppend_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			// Built once for the string array callback.
			if (cb_append_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_append_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_append_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Callback for append(String, String[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converts the Java String[] into a new managed string[].
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writes the override's strings back into the Java array. If the override replaces
			// p1[0] with "x", Java sees "x" at index 0.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("append", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, string[] p1)
		{
			// Append(string, string[]) uses descriptor [Ljava/lang/String;. NewArray builds a Java
			// String[] from p1's elements and returns its local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The descriptor's array-of-String form must match the array made by NewArray
				// above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies each element from the Java array back into p1, then frees the array
				// reference. This happens only if p1 was non-null.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps the managed string array reachable until cleanup ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, long).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_J;
		static Delegate GetAppend_Ljava_lang_String_JHandler ()
		{
			// Created once, with a long as the last delegate parameter.
			if (cb_append_Ljava_lang_String_J == null)
				cb_append_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_Append_Ljava_lang_String_J);
			return cb_append_Ljava_lang_String_J;
		}

		/// <summary>
		/// Callback for append(String, long).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("append", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_JHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, long p1)
		{
			// Append(string, long) uses descriptor J, the 64-bit Java long. A long variable, or a
			// value beyond int range, selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string; the long is passed by value.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, long[]).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_arrayJ;
		static Delegate GetAppend_Ljava_lang_String_arrayJHandler ()
		{
			// Built once for the long array callback.
			if (cb_append_Ljava_lang_String_arrayJ == null)
				cb_append_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_arrayJ);
			return cb_append_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Callback for append(String, long[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java long[] into a managed long[].
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writes changed elements back into the Java array when one was passed.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register ("append", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, long[] p1)
		{
			// Append(string, long[]) uses descriptor [J. Each long is copied into a new Java
			// long[] whose reference lives only for this call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [J descriptor must match the long array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The copy-back and the deletion are paired, and both are skipped for a null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the method ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, JSONArray).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate GetAppend_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			// Built once, using the same two-reference delegate type as the other object
			// callbacks.
			if (cb_append_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_append_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_append_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Callback for append(String, JSONArray).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the JSON array as its managed JSONArray peer, borrowing Java's reference
			// rather than taking it.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("append", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, global::Org.Json.JSONArray p1)
		{
			// Append(string, JSONArray) uses descriptor Lorg/json/JSONArray;. A JSONArray is
			// already a Java object, so unlike a C# array it is passed by reference, with no copy
			// and no copy-back.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Uses the peer's existing reference, so no matching delete appears in the finally
				// block.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONArray peer alive until Java has finished with the handle taken
				// from it.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's append(String, JSONObject).
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate GetAppend_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// Built once for the JSONObject callback.
			if (cb_append_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_append_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Append_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_append_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for append(String, JSONObject).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON object as its managed JSONObject peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("append", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Append (string p0, global::Org.Json.JSONObject p1)
		{
			// Append(string, JSONObject) uses descriptor Lorg/json/JSONObject;. Overload
			// resolution picks it for a JSONObject argument, and only the key needs a new local
			// reference.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The JSONObject is passed by its peer's reference, so the Java method sees the
				// same object the C# caller holds.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Prevents the JSONObject peer from being collected before the Java call has
				// returned.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's clearAll().
		/// </summary>
		static Delegate cb_clearAll;
		static Delegate GetClearAllHandler ()
		{
			// Built once. Its delegate type has only the environment and object parameters.
			if (cb_clearAll == null)
				cb_clearAll = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ClearAll);
			return cb_clearAll;
		}

		/// <summary>
		/// Callback for clearAll(): there are no arguments to convert, only the peer to find.
		/// </summary>
		static IntPtr n_ClearAll (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual ClearAll so an override runs, and hands Java a new local reference
			// to the result.
			return JNIEnv.ToLocalJniHandle (__this.ClearAll ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='clearAll' and count(parameter)=0]"
		[Register ("clearAll", "()Lcom/amplitude/api/Identify;", "GetClearAllHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify ClearAll ()
		{
			// Descriptor ()Lcom/amplitude/api/Identify;: no parameters, returning an Identify.
			const string __id = "clearAll.()Lcom/amplitude/api/Identify;";
			// With no arguments, null replaces the argument buffer and no local references are
			// created. That is why this method needs no try/finally block.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned Identify. If it is this same Java object, the existing peer is
			// reused.
			return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, boolean).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_Z;
		static Delegate GetPrepend_Ljava_lang_String_ZHandler ()
		{
			// Built once, with a bool as the last delegate parameter.
			if (cb_prepend_Ljava_lang_String_Z == null)
				cb_prepend_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_Prepend_Ljava_lang_String_Z);
			return cb_prepend_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Callback for prepend(String, boolean), passing the bool to the virtual Prepend.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("prepend", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_ZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, bool p1)
		{
			// Prepend(string, bool) uses descriptor Z. The bool is passed by value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Resolved by name and descriptor and invoked on this object's Java handle.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, boolean[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayZ;
		static Delegate GetPrepend_Ljava_lang_String_arrayZHandler ()
		{
			// Built once for the boolean array callback.
			if (cb_prepend_Ljava_lang_String_arrayZ == null)
				cb_prepend_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayZ);
			return cb_prepend_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Callback for prepend(String, boolean[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java boolean[] into a managed bool[] for the override.
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Copies the override's element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[Register ("prepend", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, bool[] p1)
		{
			// Prepend(string, bool[]) uses descriptor [Z. The elements are copied into a new Java
			// boolean[] for the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray gives no array for a null p1, and the finally block checks for that case.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies Java's possibly changed elements back into p1, then frees the local array
				// reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until cleanup is done.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, double).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_D;
		static Delegate GetPrepend_Ljava_lang_String_DHandler ()
		{
			// Created once, with a double as the last delegate parameter.
			if (cb_prepend_Ljava_lang_String_D == null)
				cb_prepend_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_L) n_Prepend_Ljava_lang_String_D);
			return cb_prepend_Ljava_lang_String_D;
		}

		/// <summary>
		/// Callback for prepend(String, double).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register ("prepend", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_DHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, double p1)
		{
			// Prepend(string, double) uses descriptor D. A literal such as 3.0 selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, double[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayD;
		static Delegate GetPrepend_Ljava_lang_String_arrayDHandler ()
		{
			// Built once for the double array callback.
			if (cb_prepend_Ljava_lang_String_arrayD == null)
				cb_prepend_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayD);
			return cb_prepend_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Callback for prepend(String, double[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java double[] into a managed double[].
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Writes changed elements back for the Java caller.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register ("prepend", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, double[] p1)
		{
			// Prepend(string, double[]) uses descriptor [D. The Java array is a copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [D descriptor must match the array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the Java array's elements back into p1, then releases the local
				// reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, float).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_F;
		static Delegate GetPrepend_Ljava_lang_String_FHandler ()
		{
			// Created once, with a float as the last delegate parameter.
			if (cb_prepend_Ljava_lang_String_F == null)
				cb_prepend_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_L) n_Prepend_Ljava_lang_String_F);
			return cb_prepend_Ljava_lang_String_F;
		}

		/// <summary>
		/// Callback for prepend(String, float).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register ("prepend", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_FHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, float p1)
		{
			// Prepend(string, float) uses descriptor F, which needs a float argument such as 3f.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, float[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayF;
		static Delegate GetPrepend_Ljava_lang_String_arrayFHandler ()
		{
			// Built once for the float array callback.
			if (cb_prepend_Ljava_lang_String_arrayF == null)
				cb_prepend_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayF);
			return cb_prepend_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Callback for prepend(String, float[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java float[] into a managed float[].
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Pushes element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float[]']]"
		[Register ("prepend", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, float[] p1)
		{
			// Prepend(string, float[]) uses descriptor [F, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [F descriptor must match the float array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees, only when an array was created.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, int).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_I;
		static Delegate GetPrepend_Ljava_lang_String_IHandler ()
		{
			// Created once, with an int as the last delegate parameter.
			if (cb_prepend_Ljava_lang_String_I == null)
				cb_prepend_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Prepend_Ljava_lang_String_I);
			return cb_prepend_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for prepend(String, int).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("prepend", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_IHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, int p1)
		{
			// Prepend(string, int) uses descriptor I. Prepend("ids", 3) selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, int[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayI;
		static Delegate GetPrepend_Ljava_lang_String_arrayIHandler ()
		{
			// Built once for the int array callback.
			if (cb_prepend_Ljava_lang_String_arrayI == null)
				cb_prepend_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayI);
			return cb_prepend_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Callback for prepend(String, int[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java int[] into a managed int[].
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Copies changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int[]']]"
		[Register ("prepend", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, int[] p1)
		{
			// Prepend(string, int[]) uses descriptor [I. The elements travel in a new Java int[].
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Brings Java's element changes back into p1 and releases the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until cleanup ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, String).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetPrepend_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Built once, with two reference parameters after the object.
			if (cb_prepend_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_prepend_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_Ljava_lang_String_);
			return cb_prepend_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for prepend(String, String). Both strings are read without taking ownership.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("prepend", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, string p1)
		{
			// Prepend(string, string) creates two local Java strings, one for the key and one for
			// the value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The value's reference, freed alongside the key's in the finally block.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Releases the value string after the key string.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, String[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate GetPrepend_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			// Built once for the string array callback.
			if (cb_prepend_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_prepend_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_prepend_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Callback for prepend(String, String[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converts the Java String[] into a managed string[].
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Writes the override's strings back into the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("prepend", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, string[] p1)
		{
			// Prepend(string, string[]) uses descriptor [Ljava/lang/String;. NewArray builds a
			// Java String[] from p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The descriptor must match the String[] built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the strings back into p1, then frees the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, long).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_J;
		static Delegate GetPrepend_Ljava_lang_String_JHandler ()
		{
			// Created once, with a long as the last delegate parameter.
			if (cb_prepend_Ljava_lang_String_J == null)
				cb_prepend_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_Prepend_Ljava_lang_String_J);
			return cb_prepend_Ljava_lang_String_J;
		}

		/// <summary>
		/// Callback for prepend(String, long).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("prepend", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_JHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, long p1)
		{
			// Prepend(string, long) uses descriptor J, for 64-bit values such as 5L.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, long[]).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_arrayJ;
		static Delegate GetPrepend_Ljava_lang_String_arrayJHandler ()
		{
			// Built once for the long array callback.
			if (cb_prepend_Ljava_lang_String_arrayJ == null)
				cb_prepend_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_arrayJ);
			return cb_prepend_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Callback for prepend(String, long[]).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java long[] into a managed long[].
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Returns element changes to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register ("prepend", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, long[] p1)
		{
			// Prepend(string, long[]) uses descriptor [J, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [J descriptor must match the long array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the elements back, then frees the array reference, both only for a
				// non-null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, JSONArray).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate GetPrepend_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			// Built once for the JSONArray callback.
			if (cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Callback for prepend(String, JSONArray).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON array as its managed JSONArray peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("prepend", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, global::Org.Json.JSONArray p1)
		{
			// Prepend(string, JSONArray) passes the JSONArray by its peer's reference, with no
			// copy.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The peer's reference is used directly, so only the key is deleted afterwards.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONArray peer alive for the whole call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's prepend(String, JSONObject).
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate GetPrepend_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// Built once for the JSONObject callback.
			if (cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Prepend_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for prepend(String, JSONObject).
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON object as its managed JSONObject peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("prepend", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Prepend (string p0, global::Org.Json.JSONObject p1)
		{
			// Prepend(string, JSONObject) passes the JSONObject by reference; only the key is new.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Uses the peer's own reference, so the finally block deletes nothing for p1.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONObject peer alive until the call returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, boolean).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Z;
		static Delegate GetSet_Ljava_lang_String_ZHandler ()
		{
			// Created once, with a bool as the last delegate parameter.
			if (cb_set_Ljava_lang_String_Z == null)
				cb_set_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_Set_Ljava_lang_String_Z);
			return cb_set_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Callback for set(String, boolean), dispatching to the virtual Set.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("set", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_ZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, bool p1)
		{
			// Set(string, bool) uses descriptor Z. Set("opted_in", true) selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// Resolved by name and descriptor, which separates it from the thirteen other set
				// overloads in this class.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, boolean[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayZ;
		static Delegate GetSet_Ljava_lang_String_arrayZHandler ()
		{
			// Built once for the boolean array callback.
			if (cb_set_Ljava_lang_String_arrayZ == null)
				cb_set_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayZ);
			return cb_set_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Callback for set(String, boolean[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java boolean[] into a managed bool[].
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Copies element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[Register ("set", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, bool[] p1)
		{
			// Set(string, bool[]) uses descriptor [Z, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [Z descriptor must match the boolean array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies Java's elements back into p1 and frees the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, double).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_D;
		static Delegate GetSet_Ljava_lang_String_DHandler ()
		{
			// Created once, with a double as the last delegate parameter.
			if (cb_set_Ljava_lang_String_D == null)
				cb_set_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_L) n_Set_Ljava_lang_String_D);
			return cb_set_Ljava_lang_String_D;
		}

		/// <summary>
		/// Callback for set(String, double).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register ("set", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_DHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, double p1)
		{
			// Set(string, double) uses descriptor D. Set("balance", 10.25) selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, double[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayD;
		static Delegate GetSet_Ljava_lang_String_arrayDHandler ()
		{
			// Built once for the double array callback.
			if (cb_set_Ljava_lang_String_arrayD == null)
				cb_set_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayD);
			return cb_set_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Callback for set(String, double[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java double[] into a managed double[].
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Writes element changes back to Java.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register ("set", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, double[] p1)
		{
			// Set(string, double[]) uses descriptor [D, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [D descriptor must match the double array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees, only for a non-null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, float).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_F;
		static Delegate GetSet_Ljava_lang_String_FHandler ()
		{
			// Created once, with a float as the last delegate parameter.
			if (cb_set_Ljava_lang_String_F == null)
				cb_set_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_L) n_Set_Ljava_lang_String_F);
			return cb_set_Ljava_lang_String_F;
		}

		/// <summary>
		/// Callback for set(String, float).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register ("set", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_FHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, float p1)
		{
			// Set(string, float) uses descriptor F. Only a float argument such as 2f selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, float[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayF;
		static Delegate GetSet_Ljava_lang_String_arrayFHandler ()
		{
			// Built once for the float array callback.
			if (cb_set_Ljava_lang_String_arrayF == null)
				cb_set_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayF);
			return cb_set_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Callback for set(String, float[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java float[] into a managed float[].
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Returns element changes to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float[]']]"
		[Register ("set", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, float[] p1)
		{
			// Set(string, float[]) uses descriptor [F, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [F descriptor must match the float array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies Java's elements back into p1 and releases the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, int).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_I;
		static Delegate GetSet_Ljava_lang_String_IHandler ()
		{
			// Created once, with an int as the last delegate parameter.
			if (cb_set_Ljava_lang_String_I == null)
				cb_set_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_Set_Ljava_lang_String_I);
			return cb_set_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for set(String, int).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("set", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_IHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, int p1)
		{
			// Set(string, int) uses descriptor I. Set("age", 30) selects it, because an int
			// literal matches int exactly.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, int[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayI;
		static Delegate GetSet_Ljava_lang_String_arrayIHandler ()
		{
			// Built once for the int array callback.
			if (cb_set_Ljava_lang_String_arrayI == null)
				cb_set_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayI);
			return cb_set_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Callback for set(String, int[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java int[] into a managed int[].
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Pushes element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int[]']]"
		[Register ("set", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, int[] p1)
		{
			// Set(string, int[]) uses descriptor [I, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees the array reference when p1 was given.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, Object), the most general set overload.
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate GetSet_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			// Built once, using the two-reference delegate type shared by the object callbacks.
			if (cb_set_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_set_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_Ljava_lang_Object_);
			return cb_set_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Callback for set(String, Object): Java may pass any object, and it arrives as a plain
		/// Java.Lang.Object peer.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetObject<Java.Lang.Object> wraps whatever Java passed without taking its reference.
			// The override receives a general peer, not a narrower type.
			var p1 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("set", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, global::Java.Lang.Object p1)
		{
			// Set(string, Java.Lang.Object) takes any Java peer, so a value without its own
			// overload, such as a Java.Lang.Integer, can still be sent. Set("plan", "pro") still
			// picks the string overload and a JSONObject still picks its own overload, because C#
			// prefers the more specific parameter type.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The peer's existing reference is passed as is, so the finally block frees only
				// the key.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the argument's peer alive until Java has returned.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, String).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetSet_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Built once, with two reference parameters after the object.
			if (cb_set_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_set_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_Ljava_lang_String_);
			return cb_set_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for set(String, String).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Reads the value string without taking Java's reference.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, string p1)
		{
			// Set(string, string) creates local Java strings for both key and value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The value's reference, freed in the finally block together with the key's.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Releases the value string's local reference.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, String[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate GetSet_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			// Built once for the string array callback.
			if (cb_set_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_set_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_set_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Callback for set(String, String[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converts the Java String[] into a managed string[].
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Writes the override's strings back into the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("set", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, string[] p1)
		{
			// Set(string, string[]) uses descriptor [Ljava/lang/String;, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The descriptor must match the String[] built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the strings back into p1 and frees the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, long).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_J;
		static Delegate GetSet_Ljava_lang_String_JHandler ()
		{
			// Created once, with a long as the last delegate parameter.
			if (cb_set_Ljava_lang_String_J == null)
				cb_set_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_Set_Ljava_lang_String_J);
			return cb_set_Ljava_lang_String_J;
		}

		/// <summary>
		/// Callback for set(String, long).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("set", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_JHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, long p1)
		{
			// Set(string, long) uses descriptor J. A long variable such as a 64-bit timestamp
			// selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, long[]).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_arrayJ;
		static Delegate GetSet_Ljava_lang_String_arrayJHandler ()
		{
			// Built once for the long array callback.
			if (cb_set_Ljava_lang_String_arrayJ == null)
				cb_set_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_arrayJ);
			return cb_set_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Callback for set(String, long[]).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java long[] into a managed long[].
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
			// Returns element changes to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register ("set", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, long[] p1)
		{
			// Set(string, long[]) uses descriptor [J, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [J descriptor must match the long array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees, only for a non-null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, JSONArray).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate GetSet_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			// Built once for the JSONArray callback.
			if (cb_set_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_set_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_set_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Callback for set(String, JSONArray).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON array as its managed JSONArray peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("set", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, global::Org.Json.JSONArray p1)
		{
			// Set(string, JSONArray) passes the JSONArray by its peer's reference; only the key is
			// new.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The peer's existing reference goes straight into the argument buffer.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONArray peer alive until Java returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's set(String, JSONObject).
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate GetSet_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// Built once for the JSONObject callback.
			if (cb_set_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_set_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Set_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_set_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for set(String, JSONObject).
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON object as its managed JSONObject peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Set (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("set", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify Set (string p0, global::Org.Json.JSONObject p1)
		{
			// Set(string, JSONObject) passes the JSONObject by reference. C# picks it over the
			// Object overload for a JSONObject argument.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Uses the peer's own reference, so only the key is deleted afterwards.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("set.(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONObject peer alive for the whole call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, boolean).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_Z;
		static Delegate GetSetOnce_Ljava_lang_String_ZHandler ()
		{
			// Created once, with a bool as the last delegate parameter.
			if (cb_setOnce_Ljava_lang_String_Z == null)
				cb_setOnce_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_SetOnce_Ljava_lang_String_Z);
			return cb_setOnce_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Callback for setOnce(String, boolean), dispatching to the virtual SetOnce.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("setOnce", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_ZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, bool p1)
		{
			// SetOnce(string, bool) uses descriptor Z. It calls Java setOnce, which is a separate
			// Java method from set even though the arguments match.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The method name setOnce in the key is what separates this call from set with the
				// same descriptor.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, boolean[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayZ;
		static Delegate GetSetOnce_Ljava_lang_String_arrayZHandler ()
		{
			// Built once for the boolean array callback.
			if (cb_setOnce_Ljava_lang_String_arrayZ == null)
				cb_setOnce_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayZ);
			return cb_setOnce_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Callback for setOnce(String, boolean[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java boolean[] into a managed bool[].
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Copies element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, bool[] p1)
		{
			// SetOnce(string, bool[]) uses descriptor [Z, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [Z descriptor must match the boolean array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies Java's elements back into p1 and frees the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, double).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_D;
		static Delegate GetSetOnce_Ljava_lang_String_DHandler ()
		{
			// Created once, with a double as the last delegate parameter.
			if (cb_setOnce_Ljava_lang_String_D == null)
				cb_setOnce_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_L) n_SetOnce_Ljava_lang_String_D);
			return cb_setOnce_Ljava_lang_String_D;
		}

		/// <summary>
		/// Callback for setOnce(String, double).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register ("setOnce", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_DHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, double p1)
		{
			// SetOnce(string, double) uses descriptor D, selected by a double argument such as
			// 1.0.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, double[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayD;
		static Delegate GetSetOnce_Ljava_lang_String_arrayDHandler ()
		{
			// Built once for the double array callback.
			if (cb_setOnce_Ljava_lang_String_arrayD == null)
				cb_setOnce_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayD);
			return cb_setOnce_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Callback for setOnce(String, double[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java double[] into a managed double[].
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Writes element changes back to Java.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, double[] p1)
		{
			// SetOnce(string, double[]) uses descriptor [D, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [D descriptor must match the double array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees, only for a non-null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, float).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_F;
		static Delegate GetSetOnce_Ljava_lang_String_FHandler ()
		{
			// Created once, with a float as the last delegate parameter.
			if (cb_setOnce_Ljava_lang_String_F == null)
				cb_setOnce_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_L) n_SetOnce_Ljava_lang_String_F);
			return cb_setOnce_Ljava_lang_String_F;
		}

		/// <summary>
		/// Callback for setOnce(String, float).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register ("setOnce", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_FHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, float p1)
		{
			// SetOnce(string, float) uses descriptor F, selected by a float argument such as 1f.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, float[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayF;
		static Delegate GetSetOnce_Ljava_lang_String_arrayFHandler ()
		{
			// Built once for the float array callback.
			if (cb_setOnce_Ljava_lang_String_arrayF == null)
				cb_setOnce_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayF);
			return cb_setOnce_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Callback for setOnce(String, float[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java float[] into a managed float[].
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Returns element changes to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, float[] p1)
		{
			// SetOnce(string, float[]) uses descriptor [F, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [F descriptor must match the float array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies Java's elements back into p1 and releases the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, int).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_I;
		static Delegate GetSetOnce_Ljava_lang_String_IHandler ()
		{
			// Created once, with an int as the last delegate parameter.
			if (cb_setOnce_Ljava_lang_String_I == null)
				cb_setOnce_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_SetOnce_Ljava_lang_String_I);
			return cb_setOnce_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for setOnce(String, int).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("setOnce", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_IHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, int p1)
		{
			// SetOnce(string, int) uses descriptor I. SetOnce("first_visit", 1) selects it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, int[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayI;
		static Delegate GetSetOnce_Ljava_lang_String_arrayIHandler ()
		{
			// Built once for the int array callback.
			if (cb_setOnce_Ljava_lang_String_arrayI == null)
				cb_setOnce_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayI);
			return cb_setOnce_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Callback for setOnce(String, int[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java int[] into a managed int[].
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Pushes element changes back to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, int[] p1)
		{
			// SetOnce(string, int[]) uses descriptor [I, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees the array reference when p1 was given.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, Object).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			// Built once, using the shared two-reference delegate type.
			if (cb_setOnce_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_setOnce_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_Ljava_lang_Object_);
			return cb_setOnce_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Callback for setOnce(String, Object); the value arrives as a general Java.Lang.Object
		/// peer.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the value without taking ownership, whatever its Java class.
			var p1 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("setOnce", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, global::Java.Lang.Object p1)
		{
			// SetOnce(string, Java.Lang.Object) accepts any Java peer. More specific overloads
			// such as string or JSONObject win when the argument has that type.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The peer's reference is passed directly, so only the key needs freeing.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the argument's peer alive until Java has returned.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, String).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Built once, with two reference parameters after the object.
			if (cb_setOnce_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setOnce_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_Ljava_lang_String_);
			return cb_setOnce_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for setOnce(String, String).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Reads the value string without taking Java's reference.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setOnce", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, string p1)
		{
			// SetOnce(string, string) creates local Java strings for both key and value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The value's reference, freed in the finally block alongside the key's.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Releases the value string's local reference.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, String[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate GetSetOnce_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			// Built once for the string array callback.
			if (cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Callback for setOnce(String, String[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converts the Java String[] into a managed string[].
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Writes the override's strings back into the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, string[] p1)
		{
			// SetOnce(string, string[]) uses descriptor [Ljava/lang/String;, with a Java copy of
			// p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The descriptor must match the String[] built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the strings back into p1 and frees the array reference.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through cleanup.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, long).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_J;
		static Delegate GetSetOnce_Ljava_lang_String_JHandler ()
		{
			// Created once, with a long as the last delegate parameter.
			if (cb_setOnce_Ljava_lang_String_J == null)
				cb_setOnce_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_SetOnce_Ljava_lang_String_J);
			return cb_setOnce_Ljava_lang_String_J;
		}

		/// <summary>
		/// Callback for setOnce(String, long).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("setOnce", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_JHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, long p1)
		{
			// SetOnce(string, long) uses descriptor J, selected by a long argument such as 7L.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string's local reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, long[]).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_arrayJ;
		static Delegate GetSetOnce_Ljava_lang_String_arrayJHandler ()
		{
			// Built once for the long array callback.
			if (cb_setOnce_Ljava_lang_String_arrayJ == null)
				cb_setOnce_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_arrayJ);
			return cb_setOnce_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Callback for setOnce(String, long[]).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java long[] into a managed long[].
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Returns element changes to the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, long[] p1)
		{
			// SetOnce(string, long[]) uses descriptor [J, with a Java copy of p1.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The [J descriptor must match the long array built above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies back and frees, only for a non-null p1.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the end.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, JSONArray).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate GetSetOnce_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			// Built once for the JSONArray callback.
			if (cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Callback for setOnce(String, JSONArray).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON array as its managed JSONArray peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("setOnce", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, global::Org.Json.JSONArray p1)
		{
			// SetOnce(string, JSONArray) passes the JSONArray by its peer's reference; only the
			// key is new.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The peer's reference goes directly into the argument buffer.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONArray peer alive until Java returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's setOnce(String, JSONObject).
		/// </summary>
		static Delegate cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate GetSetOnce_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			// Built once for the JSONObject callback.
			if (cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetOnce_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for setOnce(String, JSONObject).
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Borrows the JSON object as its managed JSONObject peer.
			var p1 = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("setOnce", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe Com.Amplitude.Api.Identify SetOnce (string p0, global::Org.Json.JSONObject p1)
		{
			// SetOnce(string, JSONObject) passes the JSONObject by reference. C# chooses it over
			// the Object overload for a JSONObject argument.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Uses the peer's own reference, so the finally block frees only the key.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setOnce.(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONObject peer alive for the whole call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java's unset(String), the only single-argument method here besides
		/// the no-argument clearAll.
		/// </summary>
		static Delegate cb_unset_Ljava_lang_String_;
		static Delegate GetUnset_Ljava_lang_String_Handler ()
		{
			// Built once. The delegate type has a single reference parameter after the object.
			if (cb_unset_Ljava_lang_String_ == null)
				cb_unset_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Unset_Ljava_lang_String_);
			return cb_unset_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for unset(String): only the key needs converting.
		/// </summary>
		static IntPtr n_Unset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Unset so an override runs, then returns a new local reference to
			// the result.
			return JNIEnv.ToLocalJniHandle (__this.Unset (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='unset' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("unset", "(Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetUnset_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Unset (string p0)
		{
			// Unset(string) uses descriptor (Ljava/lang/String;). Only the key crosses JNI, as a
			// new local string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A one-entry stack buffer is enough for the single key argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Resolved by name and descriptor and invoked on this object's Java handle.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("unset.(Ljava/lang/String;)Lcom/amplitude/api/Identify;", this, __args);
				// Wraps the returned Identify and takes ownership of its local reference.
				return global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the key string whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		/// <summary>
		/// The single per-type table every member above uses. It resolves the Java class
		/// com/amplitude/api/Identify, finds fields and methods by their name-and-descriptor
		/// strings, and records Identify as the managed peer type. As a static field initializer it
		/// is set when the type initializes, before any member can use it, even though it is
		/// declared last.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amplitude/api/Identify", typeof (Identify));

	}
}
