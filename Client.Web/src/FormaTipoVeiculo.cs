/*
 * Carries an int Codigo and a Binary Imagem across RemObjects SDK calls, writing and reading both
 * fields by name through the serializer. The activator lets the SDK build an empty instance, which
 * ReadComplex then fills.
 */
using System;
using System.Linq; 
using System.Reflection;
using RemObjects.SDK; 
using RemObjects.SDK.Types; 
namespace Client.Web
{
		/// <summary>
		/// The Remotable attribute ties this type to FormaTipoVeiculo_Activator, which the SDK uses
		/// to create instances when deserializing.
		/// </summary>
		[RemObjects.SDK.Remotable(ActivatorClass=typeof(FormaTipoVeiculo_Activator))]
		[System.Reflection.Obfuscation(Exclude=true)]
		public class FormaTipoVeiculo : RemObjects.SDK.Types.ComplexType
		{
			private int __Codigo;
			private RemObjects.SDK.Types.Binary __Imagem; 
			/// <summary>
			/// Id no banco de dados
			/// </summary>
			public virtual int Codigo
			{
				get { return __Codigo; }
				set { __Codigo = value; }
			}
			/// <summary>
			/// Imagem binaria
			/// </summary>
			public virtual RemObjects.SDK.Types.Binary Imagem
			{
				get { return __Imagem; }
				set { __Imagem = value; }
			}
			/// <summary>
			/// Read object data from a RemObjects.SDK.Serializer.
			/// </summary>
			public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
			{ 
				// Both branches read Codigo and then Imagem, so RecordStrictOrder does not change
				// the order here; any new field must go in the same position in both ReadComplex
				// and WriteComplex.
				if (aSerializer.RecordStrictOrder)
				{
					Codigo = aSerializer.ReadInt32("Codigo");
					Imagem = (RemObjects.SDK.Types.Binary)aSerializer.Read("Imagem", typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
				}
				else
				{
					Codigo = aSerializer.ReadInt32("Codigo");
					Imagem = (RemObjects.SDK.Types.Binary)aSerializer.Read("Imagem", typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
				}
			}
			/// <summary>
			/// Write object data to a RemObjects.SDK.Serializer.
			/// </summary>
			public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
			{
				if (aSerializer.RecordStrictOrder)
				{
					aSerializer.WriteInt32("Codigo", Codigo);
					aSerializer.Write("Imagem", Imagem, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
				}
				else
				{
					aSerializer.WriteInt32("Codigo", Codigo);
					aSerializer.Write("Imagem", Imagem, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
				}
			}
		}
		/// <summary>
		/// Activator for FormaTipoVeiculo
		/// </summary>
	  [RemObjects.SDK.Activator]
  	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
		public class FormaTipoVeiculo_Activator : RemObjects.SDK.TypeActivator
		{
			/// <summary>
			/// Returns a new instance with Codigo 0 and Imagem null, which ReadComplex then
			/// populates.
			/// </summary>
			public override object CreateInstance()
			{
				return new FormaTipoVeiculo();
			}
		}
}
