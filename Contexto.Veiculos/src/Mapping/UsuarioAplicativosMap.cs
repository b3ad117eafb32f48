using System.Data.Entity.ModelConfiguration;
using Contexto.Veiculos.Entidades;


namespace Contexto.Veiculos.Mapping
{
	public class UsuarioAplicativosMap : EntityTypeConfiguration<UsuarioAplicativos>
	{

		/// <summary>
		/// Maps USUARIO_APLICATIVOS, linking a user to an application and, optionally, to a folder.
		/// </summary>
		public UsuarioAplicativosMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Favorito is required with a maximum length of 1. Unlike the Apagado columns it is
			// not fixed length, so an empty string passes validation.
			this.Property(t => t.Favorito)
				.IsRequired()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("USUARIO_APLICATIVOS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
			this.Property(t => t.CodigoAplicativo).HasColumnName("CODIGO_APLICATIVO");
			this.Property(t => t.CodigoPastaAutenticador).HasColumnName("CODIGO_PASTA_AUTENTICADOR");
			this.Property(t => t.Favorito).HasColumnName("FAVORITO");
			this.Property(t => t.VisivelHome).HasColumnName("VISIVEL_HOME");

			// Relationships
			this.HasRequired(t => t.UsuarioAutenticador)
		                .WithMany(t => t.UsuarioAplicativos)
				.HasForeignKey(d => d.CodigoUsuario);

			// Both the user and the application are required, so CodigoUsuario and
			// CodigoAplicativo must reference existing rows.
			this.HasRequired(t => t.AplicativoDalnolia)
				.WithMany(t => t.UsuarioAplicativos)
				.HasForeignKey(d => d.CodigoAplicativo);
			
			// The folder is optional; CodigoPastaAutenticador may be null, which leaves the app
			// outside any folder.
			this.HasOptional(t => t.PastaAutenticador)
				.WithMany(t => t.UsuarioAplicativos)
				.HasForeignKey(d => d.CodigoPastaAutenticador);
		}
	}

}
