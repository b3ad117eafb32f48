/*
 * Maps Usuario to table USUARIOS in schema "Firebird". It sets an identity key, length limits on
 * the text columns, the same required single-character shape for Apagado and three flag columns,
 * and an explicit column name for every property. Reference-type properties that get only a length
 * stay nullable by convention, while IsRequired marks the columns that must always hold a value.
 */
using Contexto.Controle.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Controle.Mapping
{
    public class UsuarioMap : EntityTypeConfiguration<Usuario>
    {
        public UsuarioMap()
        {
            // Chave primária
            this.HasKey(t => t.Codigo);

            // Geração de valor automática
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Nome may hold up to 250 characters and may be null, because it is not marked
            // required.
            this.Property(t => t.Nome)
                .HasMaxLength(250);

            // Senha may hold up to 128 characters, the same limit used for the second password
            // column below.
            this.Property(t => t.Senha)
                .HasMaxLength(128);

            // Apagado uses the same non-null, fixed-width, one-character shape as the flag columns
            // below.
            this.Property(t => t.Apagado)
               .IsRequired()
               .IsFixedLength()
               .HasMaxLength(1);

            // A 64-character limit, and optional, like Email further down.
            this.Property(t => t.UsuarioDataSul)
                .HasMaxLength(64);

            this.Property(t => t.SenhaDataSul)
                .HasMaxLength(128);

            // This is the first of three flag columns that share one shape: required, fixed width,
            // exactly one character.
            this.Property(t => t.VisualizaMsgSetores)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaMsgCHAT)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaAlarmesVeiculos)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Email)
                .HasMaxLength(64);

            // CodigoTipoUsuario's only constraint is non-nullability. No relationship to another
            // entity is declared in this class.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();

            // Nome da tabela
            this.ToTable("USUARIOS", "Firebird");
            // Mapeamento de campos
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // NivelAcesso and CodigoEmpresa get only column names, so their nullability and size
            // follow from their CLR types by convention.
            this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
            // CODIGOEMPRESA and CODIGOTIPOUSUARIO have no underscore, unlike the other multi-word
            // columns, and must match the database names exactly.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            this.Property(t => t.UsuarioDataSul).HasColumnName("USUARIO_DATASUL");
            this.Property(t => t.SenhaDataSul).HasColumnName("SENHA_DATASUL");
            this.Property(t => t.VisualizaMsgSetores).HasColumnName("VISUALIZA_MSG_SETORES");
            this.Property(t => t.VisualizaMsgCHAT).HasColumnName("VISUALIZA_MSG_CHAT");
            this.Property(t => t.VisualizaAlarmesVeiculos).HasColumnName("VISUALIZA_ALARMES_VEICULOS");
            this.Property(t => t.Email).HasColumnName("EMAIL");
        }
    }
}
