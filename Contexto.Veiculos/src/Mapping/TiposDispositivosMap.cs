using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class TiposDispositivosMap : EntityTypeConfiguration<TipoDispositivo>
    {
        public TiposDispositivosMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Only Apagado gets length and required rules, so Inativo and Rastreador map with no
            // constraints.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            ToTable("TIPOS_DISPOSITIVOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOTECNOLOGIA has no underscore, unlike the columns of several other tables.
            Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apelido).HasColumnName("APELIDO");
            Property(t => t.Rastreador).HasColumnName("RASTREADOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Posicao).HasColumnName("POSICAO");
            Property(t => t.Inativo).HasColumnName("INATIVO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
        }
    }
}
