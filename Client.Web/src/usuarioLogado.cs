/*
 * Carries a logged-in user's identificador, codigoEmpresa and codigoUsuario across RemObjects SDK
 * calls. ReadComplex and WriteComplex mirror each other field for field, and the activator
 * supplies the empty instance that ReadComplex fills.
 */
using System;
using System.Linq; 
using System.Reflection;
using RemObjects.SDK; 
using RemObjects.SDK.Types; 
namespace Client.Web
{
		[RemObjects.SDK.Remotable(ActivatorClass=typeof(usuarioLogado_Activator))]
		[System.Reflection.Obfuscation(Exclude=true)]
		public class usuarioLogado : RemObjects.SDK.Types.ComplexType
		{
			private string __identificador;
			private int __codigoEmpresa; 
			private int __codigoUsuario; 
			/// <summary>
			/// Streamed as an ANSI string, matching the ReadAnsiString and WriteAnsiString calls
			/// below; the attribute and those calls must stay in agreement.
			/// </summary>
			[RemObjects.SDK.StreamAs(RemObjects.SDK.StreamingFormat.AnsiString)]
			public virtual string identificador
			{
				get { return __identificador; }
				set { __identificador = value; }
			}
			/// <summary>
			/// Código da Empresa.
			/// </summary>
			public virtual int codigoEmpresa
			{
				get { return __codigoEmpresa; }
				set { __codigoEmpresa = value; }
			}
			/// <summary>
			/// Código do Usuário.
			/// </summary>
			public virtual int codigoUsuario
			{
				get { return __codigoUsuario; }
				set { __codigoUsuario = value; }
			}
			/// <summary>
			/// Read object data from a RemObjects.SDK.Serializer.
			/// </summary>
			public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
			{ 
				// In strict-order mode the field sequence is identificador, codigoEmpresa,
				// codigoUsuario, which must mirror the strict branch of WriteComplex.
				if (aSerializer.RecordStrictOrder)
				{
					identificador = aSerializer.ReadAnsiString("identificador");
					codigoEmpresa = aSerializer.ReadInt32("codigoEmpresa");
					codigoUsuario = aSerializer.ReadInt32("codigoUsuario");
				}
				else
				{
					// The non-strict branch puts identificador last, matching the non-strict
					// branch of WriteComplex. Because the two orders differ, each branch must
					// change together with its counterpart.
					codigoEmpresa = aSerializer.ReadInt32("codigoEmpresa");
					codigoUsuario = aSerializer.ReadInt32("codigoUsuario");
					identificador = aSerializer.ReadAnsiString("identificador");
				}
			}
			/// <summary>
			/// Write object data to a RemObjects.SDK.Serializer.
			/// </summary>
			public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
			{
				if (aSerializer.RecordStrictOrder)
				{
					aSerializer.WriteAnsiString("identificador", identificador);
					aSerializer.WriteInt32("codigoEmpresa", codigoEmpresa);
					aSerializer.WriteInt32("codigoUsuario", codigoUsuario);
				}
				else
				{
					// Writes the two Int32 codes before identificador, the same order ReadComplex
					// uses when RecordStrictOrder is false.
					aSerializer.WriteInt32("codigoEmpresa", codigoEmpresa);
					aSerializer.WriteInt32("codigoUsuario", codigoUsuario);
					aSerializer.WriteAnsiString("identificador", identificador);
				}
			}
		}
		/// <summary>
		/// Activator for usuarioLogado
		/// </summary>
	  [RemObjects.SDK.Activator]
  	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
		public class usuarioLogado_Activator : RemObjects.SDK.TypeActivator
		{
			public override object CreateInstance()
			{
				return new usuarioLogado();
			}
		}
}
