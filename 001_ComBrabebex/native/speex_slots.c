/*
 * The app's native layer over libspeex, imported by SpeexNative.cs from "libspeex.so".
 * Encoders and decoders live in numbered slots, each with its own SpeexBits; all are narrowband
 * (8 kHz, 160-sample frames). Every call returns 0 or one of the negative codes below, except
 * the allocate calls, which return a slot or a negative code.
 */
#include <string.h>
#include <pthread.h>
#include <speex/speex.h>
#include <speex/speex_header.h>

#define SLOTS 32

#define ERR_NO_SLOT -1      /* no free slot, or the slot given is not in use */
#define ERR_ARGUMENT -2     /* a null buffer or a length that is not a whole number of frames */
#define ERR_BUFFER -3       /* the output buffer is too small */
#define ERR_STREAM -4       /* the packet is not a valid Speex packet */

typedef struct {
	void *state;
	SpeexBits bits;
	int frame_size;
} Slot;

static Slot encoders[SLOTS];
static Slot decoders[SLOTS];
static pthread_mutex_t slots_lock = PTHREAD_MUTEX_INITIALIZER;

/* Takes a slot for state; without a free one the state is destroyed. */
static int allocate(Slot *slots, void *state, int frame_size, void (*destroy)(void *))
{
	int i, slot = ERR_NO_SLOT;
	if (state == NULL)
		return ERR_NO_SLOT;
	pthread_mutex_lock(&slots_lock);
	for (i = 0; i < SLOTS && slot < 0; i++)
		if (slots[i].state == NULL)
			slot = i;
	if (slot >= 0) {
		slots[slot].state = state;
		slots[slot].frame_size = frame_size;
		speex_bits_init(&slots[slot].bits);
	}
	pthread_mutex_unlock(&slots_lock);
	if (slot < 0)
		destroy(state);
	return slot;
}

static int release(Slot *slots, int slot, void (*destroy)(void *))
{
	int result = ERR_NO_SLOT;
	pthread_mutex_lock(&slots_lock);
	if (slot >= 0 && slot < SLOTS && slots[slot].state != NULL) {
		destroy(slots[slot].state);
		speex_bits_destroy(&slots[slot].bits);
		slots[slot].state = NULL;
		result = 0;
	}
	pthread_mutex_unlock(&slots_lock);
	return result;
}

static Slot *find(Slot *slots, int slot)
{
	if (slot < 0 || slot >= SLOTS || slots[slot].state == NULL)
		return NULL;
	return &slots[slot];
}

int SpeexEncoder_allocate(int quality)
{
	void *state = speex_encoder_init(&speex_nb_mode);
	int frame_size = 0;
	if (state != NULL) {
		speex_encoder_ctl(state, SPEEX_SET_QUALITY, &quality);
		speex_encoder_ctl(state, SPEEX_GET_FRAME_SIZE, &frame_size);
	}
	return allocate(encoders, state, frame_size, speex_encoder_destroy);
}

int SpeexEncoder_deallocate(int slot)
{
	return release(encoders, slot, speex_encoder_destroy);
}

int SpeexEncoder_getFrameSize(int slot, int *frame_size)
{
	Slot *s = find(encoders, slot);
	if (s == NULL)
		return ERR_NO_SLOT;
	*frame_size = s->frame_size;
	return 0;
}

/* Encodes input_length samples, a whole number of frames, into one packet. On entry
 * *output_length is the capacity of output, on return the bytes written. */
int SpeexEncoder_encode(int slot, short *input, int input_length, char *output, int *output_length)
{
	Slot *s = find(encoders, slot);
	int i;
	if (s == NULL)
		return ERR_NO_SLOT;
	if (input == NULL || output == NULL || input_length <= 0 || input_length % s->frame_size != 0)
		return ERR_ARGUMENT;
	speex_bits_reset(&s->bits);
	for (i = 0; i < input_length; i += s->frame_size)
		speex_encode_int(s->state, input + i, &s->bits);
	if (speex_bits_nbytes(&s->bits) > *output_length)
		return ERR_BUFFER;
	*output_length = speex_bits_write(&s->bits, output, *output_length);
	return 0;
}

/* Writes the 80-byte Speex header packet of this encoder's stream. On entry *output_length is
 * the capacity of output, on return the bytes written. */
int SpeexEncoder_getHeader(int slot, int frames_per_packet, char *output, int *output_length)
{
	Slot *s = find(encoders, slot);
	SpeexHeader header;
	char *packet;
	int size, result = 0;
	if (s == NULL)
		return ERR_NO_SLOT;
	speex_init_header(&header, 8000, 1, &speex_nb_mode);
	header.frames_per_packet = frames_per_packet;
	packet = speex_header_to_packet(&header, &size);
	if (size > *output_length)
		result = ERR_BUFFER;
	else {
		memcpy(output, packet, size);
		*output_length = size;
	}
	speex_header_free(packet);
	return result;
}

int SpeexDecoder_allocate(void)
{
	void *state = speex_decoder_init(&speex_nb_mode);
	int frame_size = 0;
	if (state != NULL)
		speex_decoder_ctl(state, SPEEX_GET_FRAME_SIZE, &frame_size);
	return allocate(decoders, state, frame_size, speex_decoder_destroy);
}

int SpeexDecoder_deallocate(int slot)
{
	return release(decoders, slot, speex_decoder_destroy);
}

/* Decodes every frame of one packet. On entry *output_length is the capacity of output in
 * samples, on return the samples written. */
int SpeexDecoder_decode(int slot, char *input, int input_length, short *output, int *output_length)
{
	Slot *s = find(decoders, slot);
	int count = 0, result;
	if (s == NULL)
		return ERR_NO_SLOT;
	if (input == NULL || output == NULL || input_length < 0)
		return ERR_ARGUMENT;
	speex_bits_read_from(&s->bits, input, input_length);
	while (count + s->frame_size <= *output_length) {
		result = speex_decode_int(s->state, &s->bits, output + count);
		if (result == -1)
			break;
		if (result < 0 || speex_bits_remaining(&s->bits) < 0)
			return ERR_STREAM;
		count += s->frame_size;
	}
	*output_length = count;
	return 0;
}
