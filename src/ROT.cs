using System;
using System.Runtime.InteropServices;
using GARRETRA.EG.JobManagement;

namespace GARRETRA.EG.SEGuide
{
	// Structure containing security information for DCOM calls
	[StructLayout(LayoutKind.Sequential)]
	public struct SOLE_AUTHENTICATION_SERVICE
	{
		private UInt32 dwAuthnSvc;
		private UInt32 dwAuthzSvc;
		private IntPtr pPrincipalName;
		private int hr;
	};

	/// <summary>
	/// Values must match the native RPC authentication level constants, since they are passed
	/// through unchanged.
	/// </summary>
	public enum RPC_C_AUTHN_LEVEL : uint
	{
		RPC_C_AUTHN_LEVEL_DEFAULT = 0,
		RPC_C_AUTHN_LEVEL_NONE = 1,
		RPC_C_AUTHN_LEVEL_CONNECT = 2,
		RPC_C_AUTHN_LEVEL_CALL = 3,
		RPC_C_AUTHN_LEVEL_PKT = 4,
		RPC_C_AUTHN_LEVEL_PKT_INTEGRITY = 5,
		RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6,
	};

	public enum RPC_C_IMP_LEVEL : uint
	{
		RPC_C_IMP_LEVEL_DEFAULT = 0,
		RPC_C_IMP_LEVEL_ANONYMOUS = 1,
		RPC_C_IMP_LEVEL_IDENTIFY = 2,
		RPC_C_IMP_LEVEL_IMPERSONATE = 3,
		RPC_C_IMP_LEVEL_DELEGATE = 4,
	};

	/// <summary>
	/// Bit flags; combine with bitwise OR when passing several capabilities.
	/// </summary>
	public enum EOLE_AUTHENTICATION_CAPABILITIES : uint
	{
		EOAC_NONE = 0,		// Neither client nor server 
							// authentication is required
		EOAC_MUTUAL_AUTH = 1,	// 	Indicates that mutual 
								//  authentication is required.
		EOAC_SECURE_REFS = 0x00000002,
		EOAC_ACCESS_CONTROL = 0x00000004,
		EOAC_APPID = 0x00000008,
		EOAC_DYNAMIC = 0x00000010,
		EOAC_STATIC_CLOAKING = 0x00000020,
		EOAC_DYNAMIC_CLOAKING = 0x00000040,
		EOAC_ANY_AUTHORITY = 0x00000080,
		EOAC_MAKE_FULLSIC = 0x00000100,	// Forces the creation of a 
										// full Security Identification
										//  Capability token
		EOAC_REQUIRE_FULLSIC = 0x00000200,
		EOAC_AUTO_IMPERSONATE = 0x00000400,
		EOAC_DEFAULT = 0x00000800,	// Use the default behavior of DCOM
		EOAC_DISABLE_AAA = 0x00001000,
		EOAC_NO_CUSTOM_MARSHAL = 0x00002000,
	};
}
