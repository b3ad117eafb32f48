using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class DispositivosMap : EntityTypeConfiguration<Dispositivos>
    {
        public DispositivosMap()
        {
            this.HasKey(t => t.Codigo);

            // Not generated: the caller supplies Codigo, and inserting a code already in use fails
            // on the key.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Serial numbers longer than 64 characters break the model rule.
            this.Property(t => t.NumeroSerie)
                .HasMaxLength(64);
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            // Required single fixed character, like Apagado.
            this.Property(t => t.StatusIgnicao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.NumeroSerie).HasColumnName("NUMERO_SERIE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.StatusIgnicao).HasColumnName("STATUS_IGNICAO");
            this.Property(t => t.CodigoTipoDispositivo).HasColumnName("CODIGOTIPODISPOSITIVO");
            this.Property(t => t.Conectado).HasColumnName("CONECTADO");
        }
    }
}
