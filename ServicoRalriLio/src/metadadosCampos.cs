namespace ServicoRalriLio
{
	using System;
	using System.Reflection;
	using RemObjects.SDK;
	using RemObjects.SDK.Types;

	/// <summary>
	/// The description of one field of a bus server table: its type, its table and its display name.
	/// </summary>
	[Remotable(ActivatorClass = typeof(metadadosCampos_Activator))]
	[System.Reflection.Obfuscation(Exclude = true)]
	public  class metadadosCampos : RemObjects.SDK.Types.ComplexType
	{
		/// <summary>
		/// The fields are declared in the order the strict-order stream carries them; the other
		/// order sorts them by name.
		/// </summary>
		private int __codigo;
		private string __descricao;
		private int __codigoCampoTipo;
		private string __descricaoCampoTipo;
		private int __codigoTabela;
		private string __nomeAmigavel;
		private bool __labelTipoDescricao;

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

		/// <summary>
		/// Streamed as UTF-8, matching the ReadUtf8String and WriteUtf8String calls below, so
		/// change both together.
		/// </summary>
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

		public virtual int codigoCampoTipo
		{
			get
			{
				return __codigoCampoTipo;
			}
			
			set
			{
				__codigoCampoTipo = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string descricaoCampoTipo
		{
			get
			{
				return __descricaoCampoTipo;
			}
			
			set
			{
				__descricaoCampoTipo = value;
			}
		}

		public virtual int codigoTabela
		{
			get
			{
				return __codigoTabela;
			}
			
			set
			{
				__codigoTabela = value;
			}
		}

		[StreamAsAttribute(RemObjects.SDK.StreamingFormat.UTF8String)]
		public virtual string nomeAmigavel
		{
			get
			{
				return __nomeAmigavel;
			}
			
			set
			{
				__nomeAmigavel = value;
			}
		}

		public virtual bool labelTipoDescricao
		{
			get
			{
				return __labelTipoDescricao;
			}
			
			set
			{
				__labelTipoDescricao = value;
			}
		}

		public override void ReadComplex(Serializer aSerializer)
		{
			// Each branch must read in exactly the order the matching branch of WriteComplex
			// writes: with strict order that is declaration order, otherwise it is alphabetical by
			// name. A new field goes into both branches of both methods, at its place in each
			// order.
			if (aSerializer.RecordStrictOrder)
			{
				codigo = aSerializer.ReadInt32("codigo");
				descricao = aSerializer.ReadUtf8String("descricao");
				codigoCampoTipo = aSerializer.ReadInt32("codigoCampoTipo");
				descricaoCampoTipo = aSerializer.ReadUtf8String("descricaoCampoTipo");
				codigoTabela = aSerializer.ReadInt32("codigoTabela");
				nomeAmigavel = aSerializer.ReadUtf8String("nomeAmigavel");
				labelTipoDescricao = aSerializer.ReadBoolean("labelTipoDescricao");
			}
			else
			{
				codigo = aSerializer.ReadInt32("codigo");
				codigoCampoTipo = aSerializer.ReadInt32("codigoCampoTipo");
				codigoTabela = aSerializer.ReadInt32("codigoTabela");
				descricao = aSerializer.ReadUtf8String("descricao");
				descricaoCampoTipo = aSerializer.ReadUtf8String("descricaoCampoTipo");
				labelTipoDescricao = aSerializer.ReadBoolean("labelTipoDescricao");
				nomeAmigavel = aSerializer.ReadUtf8String("nomeAmigavel");
			}
		}

		public override void WriteComplex(Serializer aSerializer)
		{
			// This mirrors ReadComplex; changing the order on one side alone misaligns every value
			// after the change.
			if (aSerializer.RecordStrictOrder)
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.WriteInt32("codigoCampoTipo", codigoCampoTipo);
				aSerializer.WriteUtf8String("descricaoCampoTipo", descricaoCampoTipo);
				aSerializer.WriteInt32("codigoTabela", codigoTabela);
				aSerializer.WriteUtf8String("nomeAmigavel", nomeAmigavel);
				aSerializer.WriteBoolean("labelTipoDescricao", labelTipoDescricao);
			}
			else
			{
				aSerializer.WriteInt32("codigo", codigo);
				aSerializer.WriteInt32("codigoCampoTipo", codigoCampoTipo);
				aSerializer.WriteInt32("codigoTabela", codigoTabela);
				aSerializer.WriteUtf8String("descricao", descricao);
				aSerializer.WriteUtf8String("descricaoCampoTipo", descricaoCampoTipo);
				aSerializer.WriteBoolean("labelTipoDescricao", labelTipoDescricao);
				aSerializer.WriteUtf8String("nomeAmigavel", nomeAmigavel);
			}
		}
	}

	[ActivatorAttribute]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public  class metadadosCampos_Activator : RemObjects.SDK.TypeActivator
	{
		public override object CreateInstance()
		{
			// The Remotable attribute names this activator as the way to create the type, so it
			// must return a metadadosCampos.
			return new metadadosCampos();
		}
	}
}
