using System;
using System.Runtime.InteropServices;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// CoInitializeSecurity authentication service definition structre
	/// </summary>
	// Structure containing security information for DCOM calls
	[StructLayout(LayoutKind.Sequential)] 
	public struct SOLE_AUTHENTICATION_SERVICE
	{
		/// <summary>
		/// Field order and types must match the native SOLE_AUTHENTICATION_SERVICE layout, since
		/// the array is marshalled as-is.
		/// </summary>
		public uint dwAuthnSvc;
		public uint dwAuthzSvc;

		[MarshalAs(UnmanagedType.LPWStr)]
		public string pPrincipalName;
		/// <summary>
		/// Holds a per-service HRESULT; check it with FAILED.
		/// </summary>
		public int hr;
	}

	/// <summary> 
	/// Authentication levels for use with COM as passed to CoInitializeSecurity.
	/// Values must match the native RPC authentication level constants, since they are passed
	/// through unchanged.
	/// </summary>
	public enum RPC_C_AUTHN_LEVEL : uint
	{ 
		RPC_C_AUTHN_LEVEL_DEFAULT       = 0, 
		RPC_C_AUTHN_LEVEL_NONE          = 1, 
		RPC_C_AUTHN_LEVEL_CONNECT       = 2, 
		RPC_C_AUTHN_LEVEL_CALL          = 3, 
		RPC_C_AUTHN_LEVEL_PKT           = 4, 
		RPC_C_AUTHN_LEVEL_PKT_INTEGRITY = 5,
		RPC_C_AUTHN_LEVEL_PKT_PRIVACY   = 6
	} ;

	/// <summary>
	///	RPC impersonation levels for use with COM as passed to CoInitializeSecurity
	/// </summary>
	public enum RPC_C_IMP_LEVEL : uint
	{
		RPC_C_IMP_LEVEL_DEFAULT      = 0, 
		RPC_C_IMP_LEVEL_ANONYMOUS    = 1, 
		RPC_C_IMP_LEVEL_IDENTIFY     = 2, 
		RPC_C_IMP_LEVEL_IMPERSONATE  = 3, 
		RPC_C_IMP_LEVEL_DELEGATE     = 4
	};

	/// <summary>
	/// Authentication capabilties for use with COM as passed to CoInitializeSecurity
	/// </summary>
	public enum EOLE_AUTHENTICATION_CAPABILITIES : uint
	{
		/// <summary>
		/// These are bit flags and may be combined with OR.
		/// </summary>
		EOAC_NONE                       = 0x00, // Neither client nor server authentication is required
		EOAC_MUTUAL_AUTH                = 0x01, // Indicates that mutual authentication is required.
		EOAC_STATIC_CLOAKING            = 0x20, 
		EOAC_DYNAMIC_CLOAKING           = 0x40, 
		EOAC_ANY_AUTHORITY              = 0x80, 
		EOAC_MAKE_FULLSIC               = 0x100, // Forces the creation of a full Security Identification Capability token
		EOAC_DEFAULT                    = 0x800, // Use the default behavior of DCOM
		EOAC_SECURE_REFS                = 0x02,
		EOAC_ACCESS_CONTROL             = 0x04, 
		EOAC_APPID                      = 0x08, 
		EOAC_DYNAMIC                    = 0x10, 
		EOAC_REQUIRE_FULLSIC            = 0x200, 
		EOAC_AUTO_IMPERSONATE           = 0x400, 
		EOAC_NO_CUSTOM_MARSHAL          = 0x2000, 
		EOAC_DISABLE_AAA                = 0x1000
	};

	/// <summary>
	/// Binds the platform invoke wrappers to ole32.dll
	/// </summary>
	public class Ole32Lib
	{
		/// <summary>
		/// COM accepts CoInitializeSecurity once per process and only before marshalling
		/// interfaces, so it must be called early at startup.
		/// </summary>
		[DllImport("ole32", CallingConvention=CallingConvention.StdCall)] 
		public static extern int CoInitializeSecurity(IntPtr pSecDesc, // SECURITY_DESCRIPTOR * 
			int cAuthSvc, 
			SOLE_AUTHENTICATION_SERVICE[] asAuthSvc, 
			IntPtr pReserved1, 
			RPC_C_AUTHN_LEVEL dwAuthnLevel,
			RPC_C_IMP_LEVEL dwImpLevel,
			IntPtr pAuthList, 
			EOLE_AUTHENTICATION_CAPABILITIES dwCapabilities, 
			IntPtr pReserved3);

		/// <summary>
		/// Helper function to check the HRESULT returned by an unmanaged call 
		/// </summary>
		/// <param name="hr"></param>
		/// <returns></returns>
		public static bool FAILED(int hr)
		{
			// HRESULTs signal failure with the high bit set, which makes them negative as an int;
			// success codes such as S_FALSE (1) are not failures.
			return hr < 0;
		}
	}
}
