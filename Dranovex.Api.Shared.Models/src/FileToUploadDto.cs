/*
 * Describes a file to upload; its validation attributes require a file name and a size of at least
 * one byte.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models
{
    public class FileToUploadDto
    {
        [Required]
        public string FileName { get; set; }

        [Range(1, Double.MaxValue)]
        public long SizeInBytes { get; set; }

        public string Title { get; set; }

        public DateTimeOffset FileDate { get; set; }
    }
}
