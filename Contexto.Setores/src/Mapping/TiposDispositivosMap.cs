using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the device types of each technology to TIPOS_DISPOSITIVOS.
    /// </summary>
    public class TiposDispositivosMap : EntityTypeConfiguration<TipoDispositivo>
    {
        public TiposDispositivosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado is the only constrained property. It is required and exactly one fixed
            // character, so it must be set on every insert.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TIPOS_DISPOSITIVOS", "Firebird");
            // Codigo is generated by the database; a value assigned before insert is ignored and
            // replaced with the generated one.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Rastreador).HasColumnName("RASTREADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");
            this.Property(t => t.Inativo).HasColumnName("INATIVO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
        }
    }
}
