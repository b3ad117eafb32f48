namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The description of one table of the bus server and its fields.
	/// </summary>
	[Remotable(ActivatorClass = typeof(metadadosTabelas_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class metadadosTabelas : RemObjects.SDK.Types.ComplexType
	{
		private int __codigo;
		private string __descricao;
		private metadadosCampos[] __listaMetaDadosCampos;

		public virtual int codigo
		{
			get
			{
				return __codigo;
			}
			
			set
			{
				__codigo = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricao
		{
			get
			{
				return __descricao;
			}
			
			set
			{
				__descricao = value;
			}
		}

		public virtual metadadosCampos[] listaMetaDadosCampos
		{
			get
			{
				return __listaMetaDadosCampos;
			}
			
			set
			{
				__listaMetaDadosCampos = value;
			}
		}

		public override void ReadComplex(Serializer aSerializer)
		{
			// Both branches read the same order because declaration order and alphabetical order
			// coincide for these three fields; a new field may need a different place in each
			// branch.
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				descricao = aSerializer.ReadUtf8String("descricao");
				// The array goes through the generic Read with its element type, so each element
				// is read by metadadosCampos.ReadComplex.
				listaMetaDadosCampos = (metadadosCampos[])aSerializer.Read("listaMetaDadosCampos", typeof(metadadosCampos[]), RemObjects.SDK.StreamingFormat.Default);
			}
			else
			{
				codigo = aSerializer.ReadInt32("codigo");
				descricao = aSerializer.ReadUtf8String("descricao");
				listaMetaDadosCampos = (metadadosCampos[])aSerializer.Read("listaMetaDadosCampos", typeof(metadadosCampos[]), RemObjects.SDK.StreamingFormat.Default);
			}
		}

		public override void WriteComplex(Serializer aSerializer)
		{
			// Keep the same order as ReadComplex in each branch.
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.Write("listaMetaDadosCampos", listaMetaDadosCampos, typeof(metadadosCampos[]), RemObjects.SDK.StreamingFormat.Default);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.Write("listaMetaDadosCampos", listaMetaDadosCampos, typeof(metadadosCampos[]), RemObjects.SDK.StreamingFormat.Default);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class metadadosTabelas_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			return new metadadosTabelas();
		}
	}
}
