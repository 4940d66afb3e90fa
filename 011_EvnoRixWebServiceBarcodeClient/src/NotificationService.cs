using EvnoRix.WebServiceBarcode.Client.ServiceReference;

using System;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents the notification service.
    /// </summary>
    public class NotificationService
    {
        /// <summary>
        /// Gets the notification service ID.
        /// </summary>
        /// <value>
        /// The notification service identifier.
        /// </value>
        public int NotificationServiceId { get; private set; }

        /// <summary>
        /// Gets or sets the notification language.
        /// </summary>
        /// <value>
        /// The notification language.
        /// </value>
        public Language NotificationLanguage { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>
        /// The mobile.
        /// </value>
        public string Mobile { get; set; }

        /// <summary>
        /// Gets or sets the first free text.
        /// </summary>
        /// <value>
        /// The first free text.
        /// </value>
        public string Freetext1 { get; set; }

        /// <summary>
        /// Gets or sets the second free text.
        /// </summary>
        /// <value>
        /// The second free text.
        /// </value>
        public string Freetext2 { get; set; }

        /// <summary>
        /// Gets or sets the dynamic pic.
        /// </summary>
        /// <value>
        /// The dynamic pic.
        /// </value>
        public DynPicType DynPic { get; set; }

        /// <summary>
        /// Gets or sets the notification delivery instructions.
        /// </summary>
        /// <value>
        /// The notification delivery instructions.
        /// </value>
        public string NotificationDeliveryInstructions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationService" /> class.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public NotificationService(Builder builder)
        {
            // Takes the builder's values as they are now and does not validate; only
            // Builder.build() does. DynPic is the same object the builder holds, so later
            // dynPicUrlLink or dynPicUrlPic calls on that builder also change this instance.
            this.NotificationServiceId = builder.NotificationServiceId;
            this.NotificationLanguage = builder.NotificationLanguage;
            this.Email = builder.Email;
            this.Mobile = builder.Mobile;
            this.Freetext1 = builder.Freetext1;
            this.Freetext2 = builder.Freetext2;
            this.DynPic = builder.DynPic;
            this.NotificationDeliveryInstructions = builder.NotificationDeliveryInstructions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationService" /> class.
        /// </summary>
        /// <param name="notificationServiceId">The notification service identifier.</param>
        /// <param name="notificationLanguage">The notification language.</param>
        public NotificationService(int notificationServiceId, Language notificationLanguage)
        {
            // Email and Mobile are left null here, so validate() throws on this instance until
            // exactly one of them is assigned.
            this.NotificationServiceId = notificationServiceId;
            this.NotificationLanguage = notificationLanguage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationService"/> class.
        /// </summary>
        /// <param name="notificationType">Type of the notification.</param>
        /// <param name="notificationLanguage">The notification language.</param>
        public NotificationService(NotificationType notificationType, Language notificationLanguage) : this((int)notificationType, notificationLanguage) {

        }


        /// <summary>
        /// Validate this instance.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Either mobile number or email address must be set!
        /// or
        /// FreeText1 only supports 160 characters!
        /// or
        /// UrlPic only supports 1024 characters!
        /// or
        /// UrlLink only supports 1024 characters!
        /// or
        /// NotificationDeliveryInstructions only supports 50 characters!
        /// </exception>
        public void validate()
        {
            // Exactly one contact channel is accepted. An empty string counts as not set. Email
            // set with Mobile empty passes; both empty throws, and both set also throws.
            bool onlyEmail = false;
            if (Email != null && Email.Length > 0)
            {
                if (Mobile == null || Mobile.Length == 0)
                {
                    onlyEmail = true;
                }
            }

            bool onlyMobile = false;
            if (Mobile != null && Mobile.Length > 0)
            {
                if (Email == null || Email.Length == 0)
                {
                    onlyMobile = true;
                }
            }

            // Checks run in this order and the first failure throws, so a single call reports only
            // one problem.
            if (!onlyEmail && !onlyMobile)
                throw new ArgumentException("Either mobile number or email address must be set!");

            // Length counts UTF-16 chars, not bytes: 160 passes and 161 throws. Freetext2 has no
            // check here.
            if (Freetext1 != null && Freetext1.Length > 160)
                throw new ArgumentException("FreeText1 only supports 160 characters!");

            // DynPic is optional. Each URL inside it is checked only when it is set, and 1024
            // characters is the most allowed.
            if (this.DynPic != null)
            {
                if (DynPic.UrlPic != null && DynPic.UrlPic.Length > 1024)
                    throw new ArgumentException("UrlPic only supports 1024 characters!");

                if (this.DynPic.UrlLink != null && this.DynPic.UrlLink.Length > 1024)
                    throw new ArgumentException("UrlLink only supports 1024 characters!");
            }
            // Exactly 50 characters pass; 51 throws.
            if (NotificationDeliveryInstructions != null && NotificationDeliveryInstructions.Length > 50)
                throw new ArgumentException("NotificationDeliveryInstructions only supports 50 characters!");
        }

        /// <summary>
        /// Represents the notification type.
        /// </summary>
        public enum NotificationType {
            /// <summary>
            /// The email address is provided
            /// </summary>
            CODE_1 = 1,
            /// <summary>
            /// The mobile number is provided
            /// </summary>
            CODE_2 = 2,
            /// <summary>
            /// The delivery status in English
            /// </summary>
            CODE_4 = 4,
            /// <summary>
            /// The delivery status in French
            /// </summary>
            CODE_32 = 32,
            /// <summary>
            /// The delivery status in German
            /// </summary>
            CODE_64 = 64,
            /// <summary>
            /// The delivery status in Italian
            /// </summary>
            CODE_128 = 128,
            /// <summary>
            /// The Track & Trace link in English
            /// </summary>
            CODE_256 = 256,
            /// <summary>
            /// The Track & Trace link in French
            /// </summary>
            CODE_257 = 257,
            /// <summary>
            /// The Track & Trace link in German
            /// </summary>
            CODE_258 = 258,
        }

        /// <summary>
        /// Represents a builder for <see cref="NotificationService"/>
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Gets the notification service ID.
            /// </summary>
            /// <value>
            /// The notification service identifier.
            /// </value>
            public int NotificationServiceId { get; private set; }

            /// <summary>
            /// Gets or sets the notification language.
            /// </summary>
            /// <value>
            /// The notification language.
            /// </value>
            public Language NotificationLanguage { get; set; }

            /// <summary>
            /// Gets or sets the email.
            /// </summary>
            /// <value>
            /// The email.
            /// </value>
            public string Email { get; set; }

            /// <summary>
            /// Gets or sets the mobile.
            /// </summary>
            /// <value>
            /// The mobile.
            /// </value>
            public string Mobile { get; set; }

            /// <summary>
            /// Gets or sets the first free text.
            /// </summary>
            /// <value>
            /// The first free text.
            /// </value>
            public string Freetext1 { get; set; }

            /// <summary>
            /// Gets or sets the second free text.
            /// </summary>
            /// <value>
            /// The second free text.
            /// </value>
            public string Freetext2 { get; set; }

            /// <summary>
            /// Gets or sets the dynamic pic.
            /// </summary>
            /// <value>
            /// The dynamic pic.
            /// </value>
            public DynPicType DynPic { get; set; }

            /// <summary>
            /// Gets or sets the notification delivery instructions.
            /// </summary>
            /// <value>
            /// The notification delivery instructions.
            /// </value>
            public string NotificationDeliveryInstructions { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="NotificationService.Builder"/> class.
            /// </summary>
            /// <param name="notificationServiceId">The notification service ID.</param>
            /// <param name="notificationLanguage">The notification language.</param>
            public Builder(int notificationServiceId, Language notificationLanguage)
            {
                // Type and language are fixed here. NotificationServiceId has a private setter, so
                // only the constructors set it.
                this.NotificationServiceId = notificationServiceId;
                this.NotificationLanguage = notificationLanguage;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="notificationType">Type of the notification.</param>
            /// <param name="notificationLanguage">The notification language.</param>
            public Builder(NotificationType notificationType, Language notificationLanguage) : this((int)notificationType, notificationLanguage) { }

            /// <summary>
            /// Sets the email.
            /// </summary>
            /// <param name="email">The email.</param>
            /// <returns>The notification service builder.</returns>
            public Builder email(string email)
            {
                this.Email = email;
                // Each setter returns this so calls can be chained. Nothing is checked until
                // build().
                return this;
            }

            /// <summary>
            /// Sets the mobile.
            /// </summary>
            /// <param name="mobile">The mobile.</param>
            /// <returns>The notification service builder.</returns>
            public Builder mobile(string mobile)
            {
                this.Mobile = mobile;
                return this;
            }

            /// <summary>
            /// Sets the first free text.
            /// </summary>
            /// <param name="freeText1">The free text1.</param>
            /// <returns>The notification service builder.</returns>
            public Builder freeText1(string freeText1)
            {
                // The 160-character limit on Freetext1 is enforced only in build().
                Freetext1 = freeText1;
                return this;
            }

            /// <summary>
            /// Sets the second free text.
            /// </summary>
            /// <param name="freeText2">The free text2.</param>
            /// <returns>The notification service builder.</returns>
            public Builder freeText2(string freeText2)
            {
                Freetext2 = freeText2;
                return this;
            }

            /// <summary>
            /// Sets the dynamic pic URL link.
            /// </summary>
            /// <param name="dynPicUrlLink">The dynamic pic URL link.</param>
            /// <returns>The notification service builder.</returns>
            public Builder dynPicUrlLink(string dynPicUrlLink)
            {
                // Creates DynPicType on first use so either URL setter can be called first; the
                // second call fills the same object.
                if (DynPic == null)
                {
                    this.DynPic = new DynPicType();
                }
                this.DynPic.UrlLink = dynPicUrlLink;
                return this;
            }

            /// <summary>
            /// Sets the dynamic pic URL pic.
            /// </summary>
            /// <param name="dynPicUrlPic">The dynamic pic URL pic.</param>
            /// <returns>The notification service builder.</returns>
            public Builder dynPicUrlPic(string dynPicUrlPic)
            {
                // Uses the same lazy creation as dynPicUrlLink, so the order of the two calls does
                // not matter.
                if (DynPic == null)
                {
                    this.DynPic = new DynPicType();
                }
                this.DynPic.UrlPic = dynPicUrlPic;
                return this;
            }

            /// <summary>
            /// Sets the notification delivery instructions.
            /// </summary>
            /// <param name="notificationDeliveryInstructions">The notification delivery instructions.</param>
            /// <returns>The notification service builder.</returns>
            public Builder notificationDeliveryInstructions(string notificationDeliveryInstructions)
            {
                // The 50-character limit is enforced only in build().
                this.NotificationDeliveryInstructions = notificationDeliveryInstructions;
                return this;
            }

            /// <summary>
            /// Builds this instance.
            /// </summary>
            /// <returns>A new NotificationService object</returns>
            public NotificationService build()
            {
                // Construct and then validate: an invalid setup throws ArgumentException and no
                // instance is returned. The builder keeps its state, so it can be corrected and
                // built again. Repeated builds give separate instances that share one DynPic
                // object.
                NotificationService result = new NotificationService(this);
                result.validate();
                return result;
            }
        }

    }
}
